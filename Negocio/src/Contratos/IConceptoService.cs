/*
 * Declares the service for concept lines. Unlike most sibling services here, it uses
 * IGetListUUIDTipoProcedencia, so a uuid-and-origin lookup yields a list of concepts rather than
 * one model.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System.Collections.Generic;
using Common.src.Enum;

namespace Negocio.src.Contratos
{
    public interface IConceptoService
        : IMasterService_CFDI<Concepto, ConceptoModel>
        ,IMasterServiceTemp<Concepto, ConceptoModel>
         ,  IGetListUUIDTipoProcedencia<ConceptoModel>
         ,  CRUD.Find.IGetListWhereProcedencia<ConceptoModel>
        , IAddAsync<Concepto> //Add: devuelve el Id con InserID
    {
        IEnumerable<ConceptoModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, Common.src.Enum.TipoProcedencia tipoProcedencia);
        /// <summary>
        /// Takes the same comprobantes and TipoProcedencia enum as the method above.
        /// </summary>
        IEnumerable<ConceptoModel> getAllWhereListUUIDAndTipoProcedenciaJoinCuentaTerceros(IEnumerable<ComprobanteModel> comprobanteModel, Common.src.Enum.TipoProcedencia tipoProcedencia);
    }
}
