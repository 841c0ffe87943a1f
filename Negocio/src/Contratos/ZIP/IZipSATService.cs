/*
 * Extends IZipService with loading a zip from a byte array, async unpacking with an optional
 * request type that defaults to null, and reading back MetadataFIEL entries.
 */
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.ZIP
{
    public interface IZipSATService : IZipService
    {
        void dowloaderZIPBase64(string uriZIP, byte[] zipBase64);
        Task dowloaderZIPBase64Async(string uriZIP, byte[] zipBase64);


        Task descomprimirAsync(string pathZIP, string folio, string tipoSolicitud = null);


        List<MetadataFIEL> getAllMetadata();
    }
}
