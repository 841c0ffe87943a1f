/*
 * Stores each withheld local tax of a CFDI as its own record through a retention service. Every
 * record carries the same origin, UUID and parent local-tax id, so all of them link to one parent
 * record.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Enum;
using CFDI.src;
using Negocio.src.Contratos.Impuesto_locales;
using Negocio.src.Mappers.CFDIApi.Impuestos_Locales;
using Negocio.src.Servicio.Impuestos_locales;
using Negocio.src.Contratos;
using Common.src.Model.Configuraciones;

namespace Negocio.src.Impl.CFDI.ImpuestosLocalesAdapter
{
    public class LoadImpuestoLocalRetenidos
    {
        private IDbConnection _conection;
        private IImpuestoLocalRetenidoService _impuestoLocalRetenidoService;

        /// <summary>
        /// When no service is injected, one is built on the same connection and configuration.
        /// Injecting a service lets callers substitute their own.
        /// </summary>
        public LoadImpuestoLocalRetenidos(IDbConnection connection,
            Configuracion configuracion,
            IImpuestoLocalRetenidoService impuestoLocalRetenidoService  = null)
        {
            _conection = connection;
            _impuestoLocalRetenidoService = impuestoLocalRetenidoService ?? 
                new ImpuestoLocalRetenidoService(connection,configuracion);
        }

        /// <summary>
        /// A null or empty list stores nothing. Items are mapped and added one at a time in list
        /// order, and an exception from the service stops the loop.
        /// </summary>
        public void load(List<Impuesto> retenido, TipoProcedencia TipoProcedencia, string UUID, string idGuidLocal)
        {
            if (retenido != null)
            {
                if (retenido.Count > 0)
                {
                    foreach (var InpRet in retenido)
                    {
                        var local = ImpuestoLocalRetenidoExtension.MapingCFDIToModel(InpRet, TipoProcedencia, UUID, idGuidLocal);
                        _impuestoLocalRetenidoService.add(local);
                    }
                }
            }
        }

        /// <summary>
        /// Each add is awaited before the next item is mapped, so inserts run one after another,
        /// never in parallel.
        /// </summary>
        public async Task loadAsync(List<Impuesto> retenido, TipoProcedencia TipoProcedencia, string UUID, string idGuidLocal)
        {
            if (retenido != null)
            {
                if (retenido.Count > 0)
                {
                    foreach (var InpRet in retenido)
                    {
                        var local = ImpuestoLocalRetenidoExtension.MapingCFDIToModel(InpRet, TipoProcedencia, UUID, idGuidLocal);
                        await _impuestoLocalRetenidoService.addAsync(local);
                    }
                }
            }
        }
    }
}
