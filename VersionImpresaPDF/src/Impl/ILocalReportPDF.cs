using Microsoft.Reporting.WinForms;
using System.Threading.Tasks;
namespace VersionImpresaPDF.src.Impl
{
    /// <summary>
    /// Wrapper over a ReportViewer LocalReport. Set the template path, parameters and data sources
    /// before render, because the report can only bind what it already has.
    /// </summary>
    public interface ILocalReportPDF
    {
        /// <summary>
        /// Metodo para agregar parámetros al reporte local
        /// </summary>
        /// <param name="param">Parámetros requeridos en el template</param>
        void addParameters (ReportParameter[] param);

        /// <summary>
        /// Metodo para agregar la ruta del template para que el reportviewer pueda encontrarlo
        /// </summary>
        void addPathPlantilla();

        /// <summary>
        /// Metodo para agregar la ruta del template para que el reportviewer pueda encontrarlo en otra ubicación
        /// </summary>
        void addPathPlantilla(string path);

        /// <summary>
        /// Metodo para agregar un origenDato al reporte
        /// </summary>
        /// <param name="dataSource"></param>
        void addDataSource(ReportDataSource dataSource);

        /// <summary>
        /// Metodo para liberar los recursos del reporte
        /// </summary>
        void Dispose();

        /// <summary>
        /// Metodo que indica que se utilizarán imagenes externas
        /// </summary>
        /// <param name="isImagen">Se activa a True y de la lógica del PDF se obtiene la ruta de la imagen correspondiente</param>
        void isExternalImages(bool isImagen);

        /// <summary>
        /// Metodo para renderizar el Pdf
        /// </summary>
        /// <param name="warnings">Warnings obtenidos del renderizado</param>
        /// <param name="streamids">Streamids, opcional</param>
        /// <param name="mimeType">Tipo de Mime</param>
        /// <param name="encoding">Endoding</param>
        /// <param name="filenameExtension">Estensión del archivo</param>
        /// <returns></returns>
        byte[] render(Warning[] warnings = null, string[] streamids = null, string mimeType = null,
            string encoding = null, string filenameExtension = null);

        /// <summary>
        /// Metodo para guardar el pdf generado
        /// </summary>
        /// <param name="path">Ruta donde se guardará</param>
        /// <param name="nombre">Nombre del archivo a guardar</param>
        void save(string path, string nombre = null);
        /// <summary>
        /// Metodo para guardar el pdf generado de manera Async
        /// </summary>
        /// <param name="path">Ruta donde se guardará</param>
        /// <param name="nombre">Nombre del archivo a guardar</param>
        /// <returns></returns>
        Task saveAsync(string path, string nombre);
        /// <summary>
        /// Metodo para guardar el pdf generado
        /// </summary>
        /// <param name="path">Ruta donde se guardará, el nombre se generará del archivo en un linea: Ej: File.pdf</param>
        void save(string path);
        /// <summary>
        /// Metodo para guardar el pdf generado de manera Async
        /// </summary>
        /// <param name="path">Ruta donde se guardará, el nombre se generará del archivo en un linea: Ej: File.pdf</param>
        /// <returns></returns>
        Task saveAsync(string path);
        /// <summary>
        /// Metodo para limpiar los DataSources
        /// </summary>
        void clearDataSource();
        /// <summary>
        /// Obtener url temporal del pdf generado
        /// </summary>
        /// <returns></returns>
        string getURLpdf();
    }
}
