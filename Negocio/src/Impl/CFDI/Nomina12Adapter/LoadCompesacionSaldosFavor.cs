/*
 * Maps one compensation-of-balances node from a payroll CFDI complement into a
 * CompensacionSaldosFavor model and passes it to the compensation service to be added. The model
 * is linked to its other-payment record through IdGuidOtroPago and to the document through the
 * UUID. The sync and async methods do the same work and differ only in calling add or addAsync.
 * Exceptions from mapping or saving are caught and logged, never rethrown, so a caller cannot tell
 * from the return whether the record was stored.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadCompesacionSaldosFavor
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private ICompensacionSaldosAFavorService _compensacionSaldosFavor;

        /// <summary>
        /// With no injected service, a CompensacionSaldosAFavorService is built over the same
        /// connection and configuration; passing one lets a caller substitute the storage.
        /// </summary>
        public LoadCompesacionSaldosFavor(IDbConnection connection, Configuracion configuracion, ICompensacionSaldosAFavorService compensacionSaldosFavor = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _compensacionSaldosFavor = compensacionSaldosFavor != null ? compensacionSaldosFavor : new CompensacionSaldosAFavorService(_conection, configuracion);
        }

        public void load(global::CFDI.src.Complementos.Nomina.CompensacionSaldo compensacionSaldo, string IdGuidOtroPago, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // This mapper takes the UUID, the origin and then the other-payment id, unlike the
                // Deducciones and Empleado mappers, which take the parent id second.
                CompensacionSaldosFavor compensacionSaldosCFDI = compensacionSaldo.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidOtroPago);
                _compensacionSaldosFavor.add(compensacionSaldosCFDI);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de CompesacionSaldosAFavor V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(global::CFDI.src.Complementos.Nomina.CompensacionSaldo compensacionSaldo, string IdGuidOtroPago, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                CompensacionSaldosFavor compesacion = compensacionSaldo.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidOtroPago);
                await _compensacionSaldosFavor.addAsync(compesacion);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de CompesacionSaldosAFavor V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
