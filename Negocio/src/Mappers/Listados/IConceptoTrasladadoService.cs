/*
 * Declares the service for a concept's transferred-tax entries. It combines the inherited
 * contracts that are parameterized by the entity ConceptoImpuestoTrasladado and its model, and
 * adds filters by uuid, concept id and procedencia type.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using System.Collections.Generic;
namespace Negocio.src.Mappers.Listados
{
    public interface IConceptoTrasladadoService : IMasterService_CFDI<ConceptoImpuestoTrasladado, ConceptoImpuestoTrasladadoModel>,
        IMasterServiceTemp<ConceptoImpuestoTrasladado, ConceptoImpuestoTrasladadoModel>,
        IGetListUUIDRelacionUUIDProcedencia<ConceptoImpuestoTrasladadoModel>,
        IGetListWhereProcedencia<ConceptoImpuestoTrasladadoModel>,
        IAddAsync<ConceptoImpuestoTrasladado>
    {
        List<ConceptoImpuestoTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(string uuid, string idConcepto, string TipoProcedencia);
        /// <summary>
        /// The first overload takes only the three keys and returns a List. This one also takes a
        /// sequence of models to filter and returns an IEnumerable.
        /// </summary>
        IEnumerable<ConceptoImpuestoTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<ConceptoImpuestoTrasladadoModel> impuestosTrasladados, string uuid, string idConcepto, string TipoProcedencia);
    }
}
