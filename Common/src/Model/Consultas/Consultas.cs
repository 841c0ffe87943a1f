/*
 * Holds simple lookup inputs, a folio or an RFC, and the separate parts of a web-service address.
 */
namespace Common.src.Model.Consultas
{
    public class ConsultaFolio
    {
        public string folio { get; set; }
    }

    public class ConsultaRFC
    {
        public string rfc { get; set; }
    }

    public class UriRequest
    {
        public string wsSchema { get; set; }
        public string wsHost { get; set; }
        /// <summary>
        /// Defaults to 0 when unset, while the other parts start null.
        /// </summary>
        public int wsPort { get; set; } = 0;
        public string wsPath { get; set; }
        public string wsMethod { get; set; }
    }
}
