/*
 * Contract for ImpuestosRetenidosLocales entities and ImpuestoLocalRetenidoModel models, joined
 * through the CFDI and Temp master services and an async add of entities. It adds a full listing
 * by procedencia and search parameters and a lookup over a supplied sequence.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Impuestos_locales;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Impuesto_locales
{
    public interface IImpuestoLocalRetenidoService : IMasterService_CFDI<ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>,
                                                     IMasterServiceTemp<ImpuestosRetenidosLocales, ImpuestoLocalRetenidoModel>,
                                                     IAddAsync<ImpuestosRetenidosLocales>
    {
        IEnumerable<ImpuestoLocalRetenidoModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);

        /// <summary>
        /// Takes the sequence to search from the caller, with uuid, idGuidImpuestosLocal and
        /// TipoProcedencia, and returns a List.
        /// </summary>
        List<ImpuestoLocalRetenidoModel> getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(IEnumerable<ImpuestoLocalRetenidoModel> ImpuestoLocales, string uuid, string idGuidImpuestosLocal, string TipoProcedencia);
    }
}
