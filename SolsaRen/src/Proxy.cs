namespace SolsaRen.src
{
    /// <summary>
    /// Proxy for the requests; it is applied only when IsProxy is true.
    /// </summary>
    public class Proxy
    {
        public bool IsProxy { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
    }
}
