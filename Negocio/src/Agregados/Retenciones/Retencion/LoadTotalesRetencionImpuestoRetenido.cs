/*
 * Maps withheld-tax entries from retention totals to TotalesRetencionImpuestoRetenido entities and
 * stores them through the injected or default service. Each entity is tagged with a UUID, the
 * parent totals key and the origin type. load walks a whole list, while loadAsync handles a single
 * entry. Both catch exceptions, log them and swallow them.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using CFDI.src;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Servicio.Retencion;
using Negocio.src.Contratos.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Retencion;

namespace Negocio.src.Agregados.Retenciones.Retencion
{
    public class LoadTotalesRetencionImpuestoRetenido
    {
        private IDbConnection _conection;
        private ITotalesRetencionImpuestoRetenidoService _totalesRetencionService;
        public LoadTotalesRetencionImpuestoRetenido(IDbConnection connection, Configuracion configuracion, ITotalesRetencionImpuestoRetenidoService retencionService = null)
        {
            _conection = connection;
            // When no service is passed, a TotalesRetencionImpuestoRetenidoService on this
            // connection and configuration is used.
            _totalesRetencionService = retencionService ?? new TotalesRetencionImpuestoRetenidoService(_conection, configuracion);
        }

        /// <summary>
        /// Cargar en la Base de Datos la informacion de Totales de la Retencion
        /// </summary>
        /// <returns></returns>
        public void load(List<TotalesImpuestoRetenido> totalesImpuesto, TipoProcedencia TipoProcedencia, string uuid, string idGuidTotales)
        {
            try
            {
                // The try wraps the whole loop, so the first failing entry stops it. With three
                // entries and a failure on the second, only the first is added and the third is
                // never tried.
                foreach (var impuesto in totalesImpuesto)
                {
                    // Every line gets the same idGuidTotales, which links all of them to one
                    // totals row.
                    var retenido = TotalesRetencionImpuestoRetenidoExtension.MapingCFDIToModel(impuesto, uuid, idGuidTotales, TipoProcedencia);
                    _totalesRetencionService.add(retenido);
                }

            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los totales Impuesto | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Cargar Asyncrono en la Base de Datos la informacion del impuesto retenido de los totales
        /// </summary>
        /// <returns></returns>
        public async Task loadAsync(TotalesImpuestoRetenido periodoRet, TipoProcedencia TipoProcedencia, string UUID, string idGuidTotales)
        {
            try
            {
                // Only one entry is handled here, so a caller with a list must call this once per
                // entry.
                TotalesRetencionImpuestoRetenido totales = TotalesRetencionImpuestoRetenidoExtension.MapingCFDIToModel(periodoRet, UUID, idGuidTotales, TipoProcedencia);
                // The insert is awaited inside the try, so a failure is logged here and the
                // returned task completes normally.
                await _totalesRetencionService.addAsync(totales);

            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los totales impuesto | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
