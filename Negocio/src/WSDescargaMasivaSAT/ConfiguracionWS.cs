using System;

namespace WSDescargaMasivaSAT.src
{
    /// <summary>
    /// Direcciones de los cuatro servicios de descarga masiva: las publicadas por el SAT, o las
    /// mismas rutas en el servidor que indique el ajuste URL_SETTING.
    /// </summary>
    public static class ConfiguracionWS
    {
        /// <summary>
        /// Ajuste (variable de entorno) con la URL base de otro servidor, por ejemplo
        /// http://127.0.0.1:8080; reemplaza esquema, host y puerto de las cuatro direcciones.
        /// </summary>
        public const string URL_SETTING = "SAT_DESCARGA_MASIVA_URL";

        public static string UrlAutenticacion => direccion("https://cfdidescargamasivasolicitud.clouda.sat.gob.mx/Autenticacion/Autenticacion.svc");
        public static string UrlSolicitud => direccion("https://cfdidescargamasivasolicitud.clouda.sat.gob.mx/SolicitaDescargaService.svc");
        public static string UrlVerificacion => direccion("https://cfdidescargamasivasolicitud.clouda.sat.gob.mx/VerificaSolicitudDescargaService.svc");
        public static string UrlDescarga => direccion("https://cfdidescargamasiva.clouda.sat.gob.mx/DescargaMasivaService.svc");

        private static string direccion(string publicada)
        {
            string url = Environment.GetEnvironmentVariable(URL_SETTING);
            if (string.IsNullOrWhiteSpace(url))
            {
                return publicada;
            }
            Uri servidor = new Uri(url);
            UriBuilder builder = new UriBuilder(publicada) { Scheme = servidor.Scheme, Host = servidor.Host, Port = servidor.Port };
            return builder.Uri.ToString();
        }
    }
}
