/*
 * PDF look settings; the default logo paths join the IMG folder from AppPathCSReporter with fixed
 * file names, built on each new instance.
 */
using System.IO;
using static Common.src.Utilerias.PathBashLocalCSReporterUtils;

namespace Common.src.Model.Configuraciones
{
    public  class PDF
    {
        public string URL_Logo { get; set; } = Path.Combine(AppPathCSReporter(Enum.TipoCarpeta.IMG), "logo_csreporter.png");
        public string URL_LogoBlanco { get; set; } = Path.Combine(AppPathCSReporter(Enum.TipoCarpeta.IMG), "logoBlanco.jpg");
        public string IsPDFPersonalizado { get; set; } = "false";
        public string IsLogo { get; set; } = "true";
    }
}
