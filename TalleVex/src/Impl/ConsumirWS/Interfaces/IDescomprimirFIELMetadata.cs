/*
 * Extends the decompression contract with an async step keyed by uuid and a getter returning a
 * list of MetadataFIEL entries.
 */
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.ConsumirWS.Interfaces
{
    public interface IDescomprimirFIELMetadata : IDescomprimirImpl
    {
        List<MetadataFIEL> getListaMetadata();
        Task descomprimirMetadataFIELAsync(string uuid);
    }
}
