using Polly.Wrap;

namespace Common.src.Polly
{
    /// <summary>
    /// Retry and circuit-breaker policies for calls to web services (see WebResponsePolicy).
    /// </summary>
    public interface IWebResponsePolicy : IPolicy
    {
        AsyncPolicyWrap GetPoliciesAsync(ConfiguracionPolly option);
    }
}
