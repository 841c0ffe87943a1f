/*
 * Builds Polly policies that react only to TimeoutException: a wait-and-retry and a circuit
 * breaker sized from ConfiguracionPolly. GetPolicies nests the breaker inside the retry. Every
 * call creates new policy objects, so breaker state is shared only by callers reusing the same
 * instance.
 */
using System;
using Common.Loggin;
using Polly;
using Polly.Wrap;
using Polly.Timeout;
using Common.src.Enum;

namespace Common.src.Polly
{
   
    public class TimeoutExceptionPolicy : ITimeoutException, IPolicy
    {
        public global::Polly.Policy GetCircuitBreakerPolicy(ConfiguracionPolly option)
        {
            return Policy.Handle<TimeoutException>().CircuitBreaker(option.HandledEventsAllowedBeforeBreaking, TimeSpan.FromSeconds(option.DurationOfBreakSeconds));
        }

        public PolicyWrap GetPolicies(ConfiguracionPolly option)
        {
            // Retry is outer, so each attempt passes the breaker; with defaults one call runs up
            // to 4 times, 30 s apart, and 10 consecutive timeouts open the breaker for 1800 s. An
            // open breaker throws BrokenCircuitException, which this retry does not handle.
            return GetRetryPolicy(option).Wrap(GetCircuitBreakerPolicy(option));
                             
        }

        public global::Polly.Policy GetRetryPolicy(ConfiguracionPolly option)
        {
            // The wait ignores the attempt number, so every pause equals SleepDurationSeconds;
            // each retry logs its count, message and wait.
            var timeOutPolicy = Policy.Handle<TimeoutException>().WaitAndRetry(option.RetryCount, retryAttempt => TimeSpan.FromSeconds(option.SleepDurationSeconds), (exception, timeSpan, retries, context) => {
                LoggerService.LogInfo(string.Format("Reitento No: {0} | Mensaje: {1} | Tiempo: {2}", retries, exception.Message, timeSpan), TipoLog.LOG_INFO);
            });
            return timeOutPolicy;
        }
    }
}
