/*
 * Contract joining ImpuestosLocales entities with ImpuestoLocalModel models through the CFDI and
 * Temp master services, with async add and a full listing by procedencia.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Impuestos_locales;
using Negocio.Contractos;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Impuesto_locales2
{
    public interface IImpuestoLocalService : IMasterService_CFDI<ImpuestosLocales, ImpuestoLocalModel>,
                                             IMasterServiceTemp<ImpuestosLocales, ImpuestoLocalModel>,
                                             IAddAsync<ImpuestosLocales>
    {
        IEnumerable<ImpuestoLocalModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
        
        /// <summary>
        /// Takes the sequence plus uuid and TipoProcedencia and returns one ImpuestoLocalModel,
        /// unlike the List returned by the Retenido and Trasladado variants.
        /// </summary>
        ImpuestoLocalModel getListWhereFirstOrDefault(IEnumerable<ImpuestoLocalModel> ImpuestoLocales, string uuid, string TipoProcedencia);
    }
}
