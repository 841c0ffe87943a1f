/*
 * Maps the totals section of a payment complement to a Totales entity, tagged with the invoice
 * UUID, the payment id and the origin type, and stores it through ITotalesService. load and
 * loadAsync both catch any exception, log only its message and return normally. A caller therefore
 * cannot tell from the call that the row was not written.
 */
using CFDI.src.Complementos.Pagos;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using CFDI.src.Complementos.Pagos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Servicio.CFDI.PagoService;
using Common.src.Entidades.Pago;

namespace Negocio.src.Agregados.CFDI.PagosAdapter
{
    public class LoadTotales
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private ITotalesService _totalesService;

        public LoadTotales(IDbConnection connection, Configuracion configuracion, ITotalesService totalesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // An injected totals service replaces the default TotalesService built on this
            // connection and configuration.
            _totalesService = totalesService ?? new TotalesService(_conection, configuracion);
        }

        /// <summary>
        /// Metodo para cargar la informacion de los totales
        /// </summary>
        public void load(global::CFDI.src.Complementos.Pagos.Totales pagoCFDI, string idPagos, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                Common.src.Entidades.Pago.Totales totales = pagoCFDI.MapingCFDIToModel(UUID, idPagos, TipoProcedencia);
                _totalesService.add(totales);
            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown, so a failed mapping or insert ends here.
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Metodo para cargar de forma Async la informacion de los totales
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.Pagos.Totales pagoCFDI, string idPagos, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                Common.src.Entidades.Pago.Totales pago = pagoCFDI.MapingCFDIToModel(UUID, idPagos, TipoProcedencia);
                // The insert is awaited inside the try, so a failed insert reaches the catch
                // instead of surfacing from the returned task.
                await _totalesService.addAsync(pago);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }

    }
}
