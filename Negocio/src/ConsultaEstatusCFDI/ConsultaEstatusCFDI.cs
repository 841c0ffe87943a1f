using System;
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
    /// Dirección del servicio de consulta: la publicada por el SAT, o la misma ruta en el
    /// servidor que indique el ajuste URL_SETTING.
    /// </summary>
    public static class ConfiguracionWS
    {
        /// <summary>
        /// Ajuste (variable de entorno) con la URL base de otro servidor, por ejemplo
        /// http://127.0.0.1:8080; reemplaza esquema, host y puerto.
        /// </summary>
        public const string URL_SETTING = "SAT_ESTATUS_CFDI_URL";

        public static string Url
        {
            get
            {
                string publicada = "https://consultaqr.facturaelectronica.sat.gob.mx/ConsultaCFDIService.svc";
                string url = Environment.GetEnvironmentVariable(URL_SETTING);
                if (string.IsNullOrWhiteSpace(url))
                {
                    return publicada;
                }
                Uri servidor = new Uri(url);
                return new UriBuilder(publicada) { Scheme = servidor.Scheme, Host = servidor.Host, Port = servidor.Port }.Uri.ToString();
            }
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
