/*
 * Stores each transferred local tax of a CFDI as its own record through a transfer service. Every
 * record carries the same origin, UUID and parent local-tax id.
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
using Common.src.Model.Configuraciones;

namespace Negocio.src.Impl.CFDI.ImpuestosLocalesAdapter
{
    public class LoadImpuestosLocalTrasladado
    {
        private IDbConnection _conection;
        private IImpuestoLocalTrasladadoService _impuestoLocalTrasladadoService;

        /// <summary>
        /// When no service is injected, one is built on the same connection and configuration,
        /// which lets tests or callers supply their own.
        /// </summary>
        public LoadImpuestosLocalTrasladado(IDbConnection connection,
            Configuracion configuracion,
            IImpuestoLocalTrasladadoService impuestoLocalTrasladadoService = null)
        {
            _conection = connection;
            _impuestoLocalTrasladadoService = impuestoLocalTrasladadoService ?? 
                new ImpuestoLocalTrasladadoService(connection, configuracion);
        }

        /// <summary>
        /// A null or empty list stores nothing. Items are mapped and added one at a time in list
        /// order, and a service exception stops the loop and reaches the caller.
        /// </summary>
        public void load(List<Impuesto> trasladados, TipoProcedencia TipoProcedencia, string UUID, string idGuidLocal)
        {
            if (trasladados != null)
            {
                if (trasladados.Count > 0)
                {
                    foreach (var InpTra in trasladados)
                    {
                        var local = ImpuestoLocalTrasladadoExtension.MapingCFDIToModel(InpTra, TipoProcedencia, UUID, idGuidLocal);
                        _impuestoLocalTrasladadoService.add(local);
                    }
                }
            }
        }

        /// <summary>
        /// Each add is awaited before the next item is mapped, so inserts run one after another.
        /// </summary>
        public async Task loadAsync(List<Impuesto> trasladados, TipoProcedencia TipoProcedencia, string UUID, string idGuidLocal)
        {
            if (trasladados != null)
            {
                if (trasladados.Count > 0)
                {
                    foreach (var InpTra in trasladados)
                    {
                        var local = ImpuestoLocalTrasladadoExtension.MapingCFDIToModel(InpTra, TipoProcedencia, UUID, idGuidLocal);
                        await _impuestoLocalTrasladadoService.addAsync(local);
                    }
                }
            }
        }
    }
}
