/*
 * Settings for folder monitoring, with string "true"/"false" switches for monitoring, exporting
 * and each folder-tree field.
 */
using static Common.src.Utilerias.PathBashLocalCSReporterUtils;

namespace Common.src.Model.Configuraciones
{
    public class Monitor
    {

        public string PathFull { get; set; }
        /// <summary>
        /// Unlike ExportacionMasiva.PathBase, this has no default and stays null until assigned.
        /// </summary>
        public string PathBase { get; set; }
        public string CarpetasUsadas { get; set; }
        public string IsMonitorear { get; set; } = "false";
        /// <summary>
        /// A public field rather than a property, starting as empty rather than null.
        /// </summary>
        public string rutaCarpeta = "";
        public string IsExportacion { get; set; } = "false";
        /// <summary>
        /// Same list as ExportacionMasiva's default minus RFCEmpresa, so these defaults offer no
        /// company-RFC folder level.
        /// </summary>
        public string CarpetasNoUsadas { get; set; } = "Serie,Versión,Estatus,Tipo,Movimiento,Día,Mes,Año,RFCEmisor,RFCReceptor,Folio,Serie-Folio";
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
    }
}
