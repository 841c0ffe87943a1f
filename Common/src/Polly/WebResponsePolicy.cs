using System;
using System.Net;
using System.Net.Http;
using Common.Loggin;
using Common.src.Enum;
using Polly;
using Polly.Wrap;

namespace Common.src.Polly
{
    /// <summary>
    /// Same shape as TimeoutExceptionPolicy, for web calls: a timeout or a failure to reach the
    /// server is retried after a fixed wait, and the breaker opens after too many in a row. A reply
    /// with an error status is not retried: asking again gives the same answer.
    /// </summary>
    public class WebResponsePolicy : IWebResponsePolicy
    {
        private static PolicyBuilder Handled()
        {
            return Policy.Handle<WebException>(e => IsTransitorio(e.Status)).Or<HttpRequestException>().Or<TimeoutException>();
        }

        private static bool IsTransitorio(WebExceptionStatus status)
        {
            return status == WebExceptionStatus.Timeout || status == WebExceptionStatus.ConnectFailure
                || status == WebExceptionStatus.NameResolutionFailure || status == WebExceptionStatus.ConnectionClosed
                || status == WebExceptionStatus.SendFailure || status == WebExceptionStatus.ReceiveFailure;
        }

        public global::Polly.Policy GetCircuitBreakerPolicy(ConfiguracionPolly option)
        {
            return Handled().CircuitBreaker(option.HandledEventsAllowedBeforeBreaking, TimeSpan.FromSeconds(option.DurationOfBreakSeconds));
        }

        public PolicyWrap GetPolicies(ConfiguracionPolly option)
        {
            return GetRetryPolicy(option).Wrap(GetCircuitBreakerPolicy(option));
        }

        public global::Polly.Policy GetRetryPolicy(ConfiguracionPolly option)
        {
            return Handled().WaitAndRetry(option.RetryCount, retryAttempt => TimeSpan.FromSeconds(option.SleepDurationSeconds), (exception, timeSpan, retries, context) => {
                LoggerService.LogInfo(string.Format("Reitento No: {0} | Mensaje: {1} | Tiempo: {2}", retries, exception.Message, timeSpan), TipoLog.LOG_INFO);
            });
        }

        public AsyncPolicyWrap GetPoliciesAsync(ConfiguracionPolly option)
        {
            var retry = Handled().WaitAndRetryAsync(option.RetryCount, retryAttempt => TimeSpan.FromSeconds(option.SleepDurationSeconds), (exception, timeSpan, retries, context) => {
                LoggerService.LogInfo(string.Format("Reitento No: {0} | Mensaje: {1} | Tiempo: {2}", retries, exception.Message, timeSpan), TipoLog.LOG_INFO);
            });
            var breaker = Handled().CircuitBreakerAsync(option.HandledEventsAllowedBeforeBreaking, TimeSpan.FromSeconds(option.DurationOfBreakSeconds));
            return retry.WrapAsync(breaker);
        }
    }
}
