/*
 * Contract for ImpuestosTrasladadosLocales entities and ImpuestoLocalTrasladadoModel models,
 * joined through the CFDI and Temp master services and an async add of entities. It adds a full
 * listing by procedencia and search parameters and a lookup over a supplied sequence.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Impuestos_locales;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Impuesto_locales
{
    public interface IImpuestoLocalTrasladadoService : IMasterService_CFDI<ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>,
                                                       IMasterServiceTemp<ImpuestosTrasladadosLocales, ImpuestoLocalTrasladadoModel>,
                                                       IAddAsync<ImpuestosTrasladadosLocales>
    {
        IEnumerable<ImpuestoLocalTrasladadoModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);

        /// <summary>
        /// Takes the sequence to search from the caller, with uuid, idGuidImpuestosLocal and
        /// TipoProcedencia, and returns a List.
        /// </summary>
        List<ImpuestoLocalTrasladadoModel> getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(IEnumerable<ImpuestoLocalTrasladadoModel> ImpuestoLocales, string uuid, string idGuidImpuestosLocal, string TipoProcedencia);
    }
}
