/*
 * Holds settings for an automatic run: folder paths, flags for PDF, processing and export, and the
 * arrays of companies handled and of those that failed. isNuevaVersion and diasAtrasXMLDescargados
 * are strings, not bool or int.
 */
namespace Common.src.Model.ParametrosAutomatico
{
    public class ParametrosAutomatico
    {
        public string rutaCarpeta { get; set; }
        public bool isPDF { get; set; }
        public bool isProcesar { get; set; }

        public string pathFull { get; set; }
        public string pathBase { get; set; }
        public bool isExportacion { get; set; }
        public string CarpetasUsadas { get; set; }
        public string[] ListaEmpresa { get; set; }
        public string[] ListaEmpresaFallida { get; set; }
        public string isNuevaVersion { get; set; }
        public string diasAtrasXMLDescargados { get; set; }
        public string movimiento { get; set; }
    }
}
