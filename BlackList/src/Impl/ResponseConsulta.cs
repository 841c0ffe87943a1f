/*
 * JSON target for a lookup response; isConsultaBlackList is set afterwards from the HTTP status.
 */
namespace BlackList.Impl
{
    public class ResponseConsulta
    {
        public Contribuyente CONTRIBUYENTE { get; set; }
        public bool isConsultaBlackList { get; set; }
        public string noEncontrado { get; set; }
    }
}
