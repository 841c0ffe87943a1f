/*
 * Stores each deduction line of a payroll CFDI by mapping every DetalleNomina item to a Deduccion
 * model and adding it through the deduction service. Every line is linked to the same parent
 * deductions id and document UUID. LoadDeducciones calls this class with the GUID it generated for
 * the summary record. Items are added one at a time in list order, and the async version awaits
 * each add before mapping the next.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadDeduccion
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IDeduccionService _deduccuionService;

        /// <summary>
        /// Without an injected service a DeduccionService is created over the given connection;
        /// LoadDeducciones relies on this default path because it passes only the connection and
        /// configuration.
        /// </summary>
        public LoadDeduccion(IDbConnection connection, Configuracion configuracion, IDeduccionService deduccionService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _deduccuionService = deduccionService != null ? deduccionService : new DeduccionService(_conection, configuracion);
        }

        public void load(List<global::CFDI.src.Complementos.Nomina.DetalleNomina> deducciones, string IdGuidDeducciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            // Any exception, including one from a null list, ends the loop and is logged; this
            // method does nothing to remove items already passed to add, so a partial set of lines
            // can remain.
            try
            {
                foreach (global::CFDI.src.Complementos.Nomina.DetalleNomina deduccionCFDI in deducciones)
                {
                    Deduccion deducion = deduccionCFDI.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidDeducciones);
                    DeduccionService deduccionService = new DeduccionService(_conection, configuracion);
                    _deduccuionService.add(deducion);
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de deduccion V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(List<global::CFDI.src.Complementos.Nomina.DetalleNomina> deducciones, string IdGuidDeducciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // Awaiting inside the loop keeps the adds sequential over the one connection
                // shared with the service.
                foreach (global::CFDI.src.Complementos.Nomina.DetalleNomina deduccionCFDI in deducciones)
                {
                    Deduccion deducion = deduccionCFDI.MapingCFDIToModel(UUID, TipoProcedencia, IdGuidDeducciones);
                    DeduccionService deduccionService = new DeduccionService(_conection, configuracion);
                    await _deduccuionService.addAsync(deducion);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de deduccion V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
