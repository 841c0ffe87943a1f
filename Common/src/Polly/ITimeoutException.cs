namespace Common.src.Polly
{
    /// <summary>
    /// Retry and circuit-breaker policies for calls that can time out (see TimeoutExceptionPolicy).
    /// </summary>
    public interface ITimeoutException : IPolicy
    {
    }
}
