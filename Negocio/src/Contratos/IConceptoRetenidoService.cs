/*
 * Declares the service for taxes withheld per concept line, with the shared temp-table CRUD,
 * origin-scoped deletes, lookup by related uuid plus uuid and origin, origin filtering and async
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
    public interface IConceptoRetenidoService
          : IMasterService_CFDI<ConceptoImpuestoRetenido, ConceptoImpuestoRetenidoModel>
          , IMasterServiceTemp<ConceptoImpuestoRetenido, ConceptoImpuestoRetenidoModel>
            , IGetListUUIDRelacionUUIDProcedencia<ConceptoImpuestoRetenidoModel>
              , CRUD.Find.IGetListWhereProcedencia<ConceptoImpuestoRetenidoModel>
              , IAddAsync<ConceptoImpuestoRetenido> //Add: devuelve el Id con InserID
    {
        List<ConceptoImpuestoRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(string uuid, string idConcepto, string TipoProcedencia);
        /// <summary>
        /// Same name as the line above; this overload receives the candidate collection first and
        /// returns IEnumerable instead of List.
        /// </summary>
        IEnumerable<ConceptoImpuestoRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<ConceptoImpuestoRetenidoModel> impuetosRetenidos, string uuid, string idConcepto, string TipoProcedencia);
    }
}
