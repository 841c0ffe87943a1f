using System.Configuration;

namespace WSDescargaMasivaSAT.src
{
    /// <summary>
    /// Direcciones de los cuatro servicios de descarga masiva. Cada una se toma del appSettings
    /// del programa (claves WSDescargaMasivaSAT.*) y, si falta, de la dirección publicada del SAT.
    /// </summary>
    public static class ConfiguracionWS
    {
        public static string UrlAutenticacion { get; set; } = leer("WSDescargaMasivaSAT.Autenticacion", "https://cfdidescargamasivasolicitud.clouda.sat.gob.mx/Autenticacion/Autenticacion.svc");
        public static string UrlSolicitud { get; set; } = leer("WSDescargaMasivaSAT.Solicitud", "https://cfdidescargamasivasolicitud.clouda.sat.gob.mx/SolicitaDescargaService.svc");
        public static string UrlVerificacion { get; set; } = leer("WSDescargaMasivaSAT.Verificacion", "https://cfdidescargamasivasolicitud.clouda.sat.gob.mx/VerificaSolicitudDescargaService.svc");
        public static string UrlDescarga { get; set; } = leer("WSDescargaMasivaSAT.Descarga", "https://cfdidescargamasiva.clouda.sat.gob.mx/DescargaMasivaService.svc");

        private static string leer(string clave, string porDefecto)
        {
            string valor = ConfigurationManager.AppSettings[clave];
            return string.IsNullOrWhiteSpace(valor) ? porDefecto : valor;
        }
    }
}
