using SolsaRen.src.Impl.Utils.Factories;

namespace SolsaRen.src.Impl.Utils
{
    /// <summary>
    /// The request factory that CSReporterImpl and ConsultaImpl use: the gateway requests of
    /// RequestISOFactory, with the same optional scheme, host, path, port and method.
    /// </summary>
    public class RequestFactory : RequestISOFactory
    {
        public RequestFactory(string wsSchema = null, string wsHost = null, string wsPath = null, int wsPort = 0, string wsMethod = null)
            : base(wsSchema, wsHost, wsPath, wsPort, wsMethod)
        {
        }
    }
}
