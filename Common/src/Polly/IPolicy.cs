/*
 * Builds Polly policies from a ConfiguracionPolly option: retry, circuit breaker, and a PolicyWrap
 * combining policies.
 */
using Polly;
using Polly.Wrap;

namespace Common.src.Polly
{
    public interface IPolicy
    {
        PolicyWrap GetPolicies(ConfiguracionPolly option);
        Policy GetRetryPolicy(ConfiguracionPolly option);
        Policy GetCircuitBreakerPolicy(ConfiguracionPolly option);
    }
}
