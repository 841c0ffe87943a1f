/*
 * Writes the other payments (otros pagos) of one payroll 1.2 complement, along with their nested
 * subsidy and balance-compensation nodes. Each DetalleNomina gets a new Guid and is mapped under
 * the payroll id, the UUID and the source type. It is then added through an OtrosPagoService built
 * for that item. Its Guid becomes the parent id for LoadSubsidioEmpleo and
 * LoadCompesacionSaldosFavor. Any exception ends the whole list and is logged but not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.Entities.Nomina.Nomina12;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.Servicio.NominaService.Nomina12;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Impl;
using Negocio.src.Mappers.CFDIApi.Nomina12;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{

    public class LoadOtrosPagos
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IOtrosPagoService _otroPagoService;
        /// <summary>
        /// Keeps the connection and configuration that every per-item service and child loader
        /// below is built with.
        /// </summary>
        public LoadOtrosPagos(IDbConnection connection, Configuracion configuracion, IOtrosPagoService otroPagoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _otroPagoService = otroPagoService ?? new OtrosPagoService(_conection, configuracion);
        }

        public void load(List<DetalleNomina> otroPagos, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A null list throws when enumerated and lands in the catch. LoadNomina12 calls
                // this method only for a list with at least one item.
                foreach (DetalleNomina otroPagoCFDI in otroPagos)
                {
                    // Each payment gets its own id, so the subsidy and compensation rows of two
                    // payments in the same list stay tied to their own payment.
                    var guid = Guid.NewGuid();

                    var otroPago = OtroPagoExtension.MapingCFDIToModel(otroPagoCFDI, UUID, IdGuidNomina, TipoProcedencia, guid.ToString());

                    // A new service is created for each item, on the same connection as the rest
                    // of the load.
                    var otroPagoService = new OtrosPagoService(_conection, configuracion);
                    otroPagoService.add(otroPago);
                    // The two nested nodes are optional and independent: a payment may have
                    // either, both or neither, and each is loaded only when it is non-null.
                    if (otroPagoCFDI.getSubsidioEmpleado() != null)
                    {
                        var subsidio = new LoadSubsidioEmpleo(_conection, configuracion);
                        subsidio.load(otroPagoCFDI.getSubsidioEmpleado(), guid.ToString(), TipoProcedencia, UUID);
                    }
                    if (otroPagoCFDI.getCompensacionSaldosAFavor() != null)
                    {
                        var compensacion = new LoadCompesacionSaldosFavor(_conection, configuracion);
                        compensacion.load(otroPagoCFDI.getCompensacionSaldosAFavor(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception e)
            {
                // Logged, not rethrown. If the third of five payments fails, the first two and
                // whatever part of the third was written stay, the last two are skipped, and
                // LoadNomina12 goes on to the incapacidades.
                LoggerService.LogError("Error en cargar los datos de OtrosPagos V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(List<DetalleNomina> otroPagos, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (DetalleNomina otroPagoCFDI in otroPagos)
                {
                    var guid = Guid.NewGuid();

                    var otroPago = OtroPagoExtension.MapingCFDIToModel(otroPagoCFDI, UUID, IdGuidNomina, TipoProcedencia, guid.ToString());

                    var otroPagoService = new OtrosPagoService(_conection, configuracion);
                    // Each payment is fully written, nested nodes included, before the next one is
                    // mapped.
                    await otroPagoService.addAsync(otroPago);
                    if (otroPagoCFDI.getSubsidioEmpleado() != null)
                    {
                        var subsidio = new LoadSubsidioEmpleo(_conection, configuracion);
                        await subsidio.loadAsync(otroPagoCFDI.getSubsidioEmpleado(), guid.ToString(), TipoProcedencia, UUID);
                    }
                    if (otroPagoCFDI.getCompensacionSaldosAFavor() != null)
                    {
                        var compensacion = new LoadCompesacionSaldosFavor(_conection, configuracion);
                        await compensacion.loadAsync(otroPagoCFDI.getCompensacionSaldosAFavor(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en cargar los datos de OtrosPagos V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
