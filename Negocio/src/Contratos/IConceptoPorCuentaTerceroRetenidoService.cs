/*
 * Declares the service for taxes withheld on third-party-account concept lines, with the shared
 * temp-table CRUD, origin-scoped deletes, lookup by uuid and origin, origin filtering and async
 * insert.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.ConceptoPorCuentaParte;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IConceptoPorCuentaTerceroRetenidoService
             : IMasterService_CFDI<PorCuentaTerceroRetenido, PorCuentaTerceroRetenidoModel>
             , IMasterServiceTemp<PorCuentaTerceroRetenido, PorCuentaTerceroRetenidoModel>
             , IGetUUIDTipoProcedencia<PorCuentaTerceroRetenidoModel>
             , CRUD.Find.IGetListWhereProcedencia<PorCuentaTerceroRetenidoModel>
             , IAddAsync<PorCuentaTerceroRetenido> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// Takes the candidate collection first, then uuid, IdPorCuentaTercero and origin as the
        /// match keys.
        /// </summary>
        IEnumerable<PorCuentaTerceroRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PorCuentaTerceroRetenidoModel> impuetosRetenidos, string uuid, string IdPorCuentaTercero, string TipoProcedencia);
    }
}
