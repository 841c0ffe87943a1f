/*
 * Declares the service for receiver records, with the shared temp-table CRUD, origin-scoped
 * deletes, single-model lookup by uuid and origin, origin filtering and async insert. Among the
 * services built on IMasterService_CFDI here, it alone also lists IGetAllAsyn.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Negocio.src.Contratos.CRUD;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IReceptorService
           : IMasterService_CFDI<Receptores, ReceptorModel>
           , IMasterServiceTemp<Receptores, ReceptorModel>
           , IGetUUIDTipoProcedencia<ReceptorModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<ReceptorModel>
           , IAddAsync<Receptores> //Add: devuelve el Id con InserID
           , IGetAllAsyn<ReceptorModel>
    {
        ReceptorModel getListWhereFirstOrDefault(string uuid, string TipoProcedencia);
        /// <summary>
        /// Overload that chooses from a caller-supplied collection rather than from uuid and origin
        /// alone.
        /// </summary>
        ReceptorModel getListWhereFirstOrDefault(IEnumerable<ReceptorModel> receptores, string uuid, string TipoProcedencia);
        ReceptorModel getListWhereFirstOrDefaultSinProcedencia(IEnumerable<ReceptorModel> receptores, string uuid, string TipoProcedencia);
        /// <summary>
        /// Answers with a bool for a uuid, with the same signature as IComprobanteService.isUUID.
        /// </summary>
        bool isUUID(string uuid);
        IEnumerable<ReceptorModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
