using System.Threading.Tasks;

namespace VersionImpresaPDF.Impl
{
    /// <summary>
    /// Clase que se encargará de iniciar la generación del PDF
    /// correspondiente y obtención de la ruta temporal
    /// </summary>
    public interface IImplPDF
    {
        /// <summary>
        /// Método general (Regular) para generar el PDF correspondiente
        /// </summary>
        void generar();

        /// <summary>
        /// Método general (Asyncrono) para generar el PDF correspondiente
        /// </summary>
        Task generarAsync();
        /// <summary>
        /// Mpetodo general (Asyncrono) para generar el pdf de retenciones
        /// </summary>
        /// <returns></returns>
        Task generarRetencionAsync();

        /// <summary>
        /// Obtener la ruta temporal del PDF generado con el desarrollador
        /// </summary>
        /// <returns> Ruta temporal donde se generó el PDF</returns>
        string getUrlpdf();
    }
}
