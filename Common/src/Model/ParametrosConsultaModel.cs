
/*
 * Carries the issuer and receiver RFC, total, UUID and seal for a query, plus optional proxy
 * settings.
 */
namespace Common.src.Model
{
    public class ParametrosConsultaModel
    {
        public string rfcEmisor { get; set; }
        public string rfcReceptor { get; set; }
        public string total { get; set; }
        public string uuid { get; set; }
        public string sello { get; set; }

        public ProxyModel ProxyModel { get; set; }
    }
}
