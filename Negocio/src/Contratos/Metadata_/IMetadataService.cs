/*
 * Declares the Metadata service contract, combining the CFDI, temp, async get-all-where and async
 * add interfaces with uuid lookups, procedencia listings, and status reads and updates.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Metadatos;
using Common.src.Model.Metadata;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;
using Negocio.src.Contratos.CRUD.Find.GetAsync;

namespace Negocio.src.Contratos.Metadata_
{
    /// <summary>
    /// Interface para IMasterServiceTemp que ayudara a gestionar metodos especificos
    /// para la entidad Metadata
    /// </summary>
    public interface IMetadataService
        : IMasterService_CFDI<Metadata, MetadatosModel>,
        IMasterServiceTemp<Metadata, MetadatosModel>,
        IGetAllWhereAsync<Metadata>, IAddAsync<Metadata>
    {
        //FUNCIONES CRUD
        MetadatosModel getListWhereFirstOrDefault(IEnumerable<MetadatosModel> metadatos,
            string uuid);
        MetadatosModel getByFirstOrDefault(string uuid, string TipoProcedencia);
        Task<string> getWhereEstatusAsync(string uuid);
        string getWhereEstatus(string uuid);
        /// <summary>
        /// estatus, cancelable and estatusCancelacion are all strings in this fixed order, matching
        /// the synchronous updateEstatus below, so a swapped pair compiles unnoticed.
        /// </summary>
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);
        IEnumerable<MetadatosModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
