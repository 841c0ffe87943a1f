/*
 * Declares the service for issuer records, with the shared temp-table CRUD, origin-scoped deletes,
 * a single-model lookup by uuid and origin, origin filtering, async insert and listing by origin
 * with search parameters.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IEmisorService
           : IMasterService_CFDI<Emisores, EmisorModel>
           , IMasterServiceTemp<Emisores, EmisorModel>
           , IGetUUIDTipoProcedencia<EmisorModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<EmisorModel>
           , IAddAsync<Emisores> //Add: devuelve el Id con InserID
    {
        EmisorModel getListWhereFirstOrDefault(string uuid, string TipoProcedencia);
        /// <summary>
        /// Overload that chooses from a caller-supplied collection rather than from uuid and origin
        /// alone.
        /// </summary>
        EmisorModel getListWhereFirstOrDefault(IEnumerable<EmisorModel> emisores, string uuid, string TipoProcedencia);
        EmisorModel getListWhereFirstOrDefaultSinProcedencia(IEnumerable<EmisorModel> emisores, string uuid, string TipoProcedencia);
        IEnumerable<EmisorModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
