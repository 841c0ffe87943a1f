using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.WS_SAT
{
    /// <summary>
    /// Interface que se encarga de realizar la comunicación con el WS Service SATDescargaMasiva Descarga
    /// </summary>
    public interface IDescargaService
    {
        /// <summary>
        /// Reports whether the download finished. getFolios and count describe its results.
        /// </summary>
        bool isTerminada();
        List<string> getFolios();
        int count();

        /// <summary>
        /// Combines descargarZIP and descomprimirZIP for one package, in that order.
        /// </summary>
        void descargarAndDescomprimirZIP(string pathZIP, string idPaquete);
        Task descargarAndDescomprimirZIPAsync(string pathZIP, string idPaquete);

        /// <summary>
        /// Realiza la descarga del ZIP del SAT el cual nos da las IdPaquetes que contiene las interfaces
        /// </summary>
        /// <param name="PathzipWS">Especifica con que nombre y en que lugar guardar el ZIP que se descargara</param>
        /// <param name="idPaquete">Es el identificador donde obtener el paquete que se descargara</param>
        void descargarZIP(string PathzipWS, string idPaquete);
        /// <summary>
        /// Must finish before descomprimirZIP runs on the same path.
        /// </summary>
        Task descargarZIPAsync(string PathzipWS, string idPaquete);

        /// <summary>
        /// Realiza la descarga del ZIP del SAT, para posteriormente determinar cuales formatos
        /// se requieren para guardarlas y analizarlas
        /// </summary>
        /// <param name="URL_ZIP">Exactamente contiene los xmls o metadatos del contribuyente </param>
        void descomprimirZIP(string URL_ZIP, string IdPaquete);
        /// <summary>
        /// tipoSolicitud is optional and passed through with the extraction. Its effect is set by
        /// the implementing class.
        /// </summary>
        Task descomprimirZIPAsync(string URL_ZIP, string IdPaquete, string tipoSolicitud = null);

        /// <summary>
        /// Obtienes todos los directorios y archivos descomprimido en base a idpaquete para poder realizar operaciones mas adelante
        /// </summary>
        /// <returns>Regresa un arreglo de strings con las propiedades de: (Incluidas sus Numeracion), Directorio, nombre de archivo y Extension</returns>
        List<string> getAllDirFiles();

        /// <summary>
        /// Returns the metadata records read from the extracted package.
        /// </summary>
        List<MetadataFIEL> getAllMetadata();
    }
}
