/*
 * Gathers the default folder for each storage area, every one resolved by AppPathCSReporter with
 * its own TipoCarpeta member when an instance is created. Moving a folder means changing that
 * helper's result or assigning the property afterwards; a new instance always starts again from
 * the helper's result.
 */
using static Common.src.Utilerias.PathBashLocalCSReporterUtils;

namespace Common.src.Model.Configuraciones
{
    public class Storage
    {
        /// <summary>
        /// Each initializer calls AppPathCSReporter once, so creating a Storage runs it seventeen
        /// times.
        /// </summary>
        public string PathXMLs { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.XMLs);
        public string PathZIP { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.ZIP);
        public string PathZIPWSSAT { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.ZIPWSSAT);
        public string PathXLST { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.XSLT);
        public string PathTemp { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.temp);
        public string PathScript { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.scripts);
        public string PathDescargas { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.Descargas);
        public string PathPlantillas { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.Plantillas);
        public string PathLog { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.log);
        public string PathImg { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.IMG);
        public string PathDBSqlite { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.DB);
        public string PathConfig { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.Config);
        public string PathCertificadoPFX { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.CertificadoPFX);
        public string PathRespaldos { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.Respaldos);
        public string PathLogos { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.Logos);
        public string PathPDFs { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.PDF);
        public string PathDocumentoSAT { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.DocumentoSAT);
    }
}
