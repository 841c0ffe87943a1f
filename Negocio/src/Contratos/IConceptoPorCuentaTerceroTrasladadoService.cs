/*
 * Declares the service for taxes transferred on third-party-account concept lines. It has the
 * shared temp-table CRUD, origin-scoped deletes, origin filtering and async insert. Its
 * IGetUUIDTipoProcedencia member returns a single model even though the method is named
 * getListByUUIDAndProcedenciaCFDI, so callers expect one record per uuid and origin from it.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.ConceptoPorCuentaParte;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IConceptoPorCuentaTerceroTrasladadoService
             : IMasterService_CFDI<PorCuentaTerceroTrasladado, PorCuentaTerceroTrasladadoModel>
             , IMasterServiceTemp<PorCuentaTerceroTrasladado, PorCuentaTerceroTrasladadoModel>
             , CRUD.Find.IGetListWhereProcedencia<PorCuentaTerceroTrasladadoModel>
             , IGetUUIDTipoProcedencia<PorCuentaTerceroTrasladadoModel>
             , IAddAsync<PorCuentaTerceroTrasladado> //Add: devuelve el Id con InserID
    {
        /// <summary>
        /// Filters the supplied list in memory.
        /// </summary>
        IEnumerable<PorCuentaTerceroTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PorCuentaTerceroTrasladadoModel> trasladados, string uuid, string IdPorCuentaTercero, string TipoProcedencia);
    }
}
