/*
 * Declares the service for global-information records, with the shared temp-table CRUD,
 * origin-scoped deletes, a single-model lookup by uuid and origin, origin filtering, async insert
 * and listing by origin with search parameters.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IInformacionGlobalService
           : IMasterService_CFDI<InformacionGlobal, InformacionGlobalModel>
           , IMasterServiceTemp<InformacionGlobal, InformacionGlobalModel>
           , IGetUUIDTipoProcedencia<InformacionGlobalModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<InformacionGlobalModel>
           , IAddAsync<InformacionGlobal> //Add: devuelve el Id con InserID
    {
        InformacionGlobalModel getListWhereFirstOrDefault(string uuid, string TipoProcedencia);
        /// <summary>
        /// Overload that chooses from a caller-supplied collection instead of taking only uuid and
        /// origin.
        /// </summary>
        InformacionGlobalModel getListWhereFirstOrDefault(IEnumerable<InformacionGlobalModel> globales, string uuid, string TipoProcedencia);
        IEnumerable<InformacionGlobalModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
