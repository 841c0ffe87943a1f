using System.Configuration;
using System.Threading.Tasks;

namespace ConsultaEstatusCFDI
{
    /// <summary>
    /// Estado de un CFDI según el servicio de consulta del SAT.
    /// </summary>
    public class MetaStatus
    {
        /// <summary>
        /// "Vigente", "Cancelado" o "No Encontrado".
        /// </summary>
        public string Estado { get; set; }
        public string IsCancelable { get; set; }
        public string EstatusCancelacion { get; set; }
        /// <summary>
        /// Por ejemplo "S - Comprobante obtenido satisfactoriamente." o
        /// "N - 602: Comprobante no encontrado.".
        /// </summary>
        public string CodigoStatus { get; set; }
    }

    /// <summary>
    /// Datos del comprobante a consultar.
    /// </summary>
    public class ParametrosConsulta
    {
        public string rfcEmisor { get; set; }
        public string rfcReceptor { get; set; }
        public string total { get; set; }
        public string uuid { get; set; }
        /// <summary>
        /// Sello del emisor; sus últimos ocho caracteres van en la expresión (fe).
        /// </summary>
        public string sello { get; set; }
        public src.Proxy Proxy { get; set; }
    }

    public interface IConsultaCFDISAT
    {
        IConsulta consultar(ParametrosConsulta parametros);
        Task<IConsulta> consultarAsync(ParametrosConsulta parametros);
    }

    public interface IConsulta
    {
        MetaStatus getMetaStatus();
        /// <summary>
        /// true cuando el comprobante está cancelado.
        /// </summary>
        bool isStatus();
    }

    /// <summary>
    /// Dirección del servicio de consulta: appSettings "ConsultaEstatusCFDI.Url" del programa o,
    /// si falta, la publicada por el SAT.
    /// </summary>
    public static class ConfiguracionWS
    {
        public static string Url { get; set; } = leer("ConsultaEstatusCFDI.Url", "https://consultaqr.facturaelectronica.sat.gob.mx/ConsultaCFDIService.svc");

        private static string leer(string clave, string porDefecto)
        {
            string valor = ConfigurationManager.AppSettings[clave];
            return string.IsNullOrWhiteSpace(valor) ? porDefecto : valor;
        }
    }
}

namespace ConsultaEstatusCFDI.src
{
    public class Proxy
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public bool IsProxy { get; set; }
    }
}
