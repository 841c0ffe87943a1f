/*
 * Settings for bulk export: a base folder, which fields build the folder tree, and how exported
 * files are renamed. Most switches are strings holding "true" or "false" rather than bools, while
 * the four rename options are real bools that default to false.
 */
using static Common.src.Utilerias.PathBashLocalCSReporterUtils;

namespace Common.src.Model.Configuraciones
{
    public class ExportacionMasiva
    {
        public string PathFull { get; set; }
        /// <summary>
        /// Computed on each new instance from AppPathCSReporter with TipoCarpeta.Exportacion.
        /// </summary>
        public string PathBase { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.Exportacion);
        public string CarpetasUsadas { get; set; }
        /// <summary>
        /// Comma-separated and starts with every folder option in it; unlike Monitor's list it also
        /// includes RFCEmpresa.
        /// </summary>
        public string CarpetasNoUsadas { get; set; } = "Serie,Versión,Estatus,Tipo,Movimiento,Día,Mes,Año,RFCEmisor,RFCReceptor,Folio,Serie-Folio,RFCEmpresa";
        public string IsSerie { get; set; } = "false";
        public string IsFolio { get; set; } = "false";
        public string IsVersion { get; set; } = "false";
        public string IsEstatus { get; set; } = "false";
        public string IsTipo { get; set; } = "false";
        public string IsMovimiento { get; set; } = "false";
        public string IsDia { get; set; } = "false";
        public string IsMes { get; set; } = "false";
        public string IsAno { get; set; } = "false";
        public string IsRFCEmisor { get; set; } = "false";
        public string IsRFCReceptor { get; set; } = "false";
        public string IsPDF { get; set; } = "false";
        public bool IsRenombrarArchivo { get; set; }
        public bool IsRenombrarXML_PDF { get; set; }
        public bool IsRenombrarXML { get; set; }
        public bool IsRenombrarPDF { get; set; }
        public string NombresUsados { get; set; }
        public string Separador { get; set; }
    }
}
