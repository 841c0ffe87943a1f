/*
 * Maps each payroll 1.1 deduction detail to a Deduccion entity and stores it, passing
 * IdGuidDeducciones, the voucher UUID and the origin to the mapper with every detail. The service
 * comes from the constructor or, when none is passed, is built on the connection and
 * configuration. load and loadAsync walk the list in order, one add at a time, and the async form
 * awaits each insert before mapping the next. Any exception is logged and not rethrown, so rows
 * stored before the failure stay and the rest are skipped.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Nomina;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using Negocio.src.Servicio.NominaService.Nomina11;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina11Adapter
{
    public class LoadDeduccion
    {
        private System.Data.IDbConnection _conection;

        public Configuracion Configuracion {get;}
        
        private IDeduccionService _deduccuionService;
        public LoadDeduccion(System.Data.IDbConnection connection, Configuracion configuracion, IDeduccionService deduccionService = null)
        {
            _conection = connection;
            // A supplied service is used as is; a null argument falls back to a DeduccionService
            // on the same connection.
            _deduccuionService = deduccionService ?? new DeduccionService(_conection, configuracion, null);
            Configuracion = configuracion;
        }

       
        public void load(List<DetalleNomina> deducciones, string IdGuidDeducciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // An empty list stores nothing; a null list throws and is logged by the catch
                // below.
                foreach (var deduccionCFDI in deducciones)
                {
                    Deduccion deducion = DeduccionExtension.MapingCFDIToModel(deduccionCFDI, TipoProcedencia, UUID, IdGuidDeducciones);
                    IDeduccionService deduccionService = new DeduccionService(_conection, Configuracion);
                    _deduccuionService.add(deducion);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en cargar los datos de deduccion V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(List<DetalleNomina> deducciones, string IdGuidDeducciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var deduccionCFDI in deducciones)
                {
                    Deduccion deducion = DeduccionExtension.MapingCFDIToModel(deduccionCFDI, TipoProcedencia, UUID, IdGuidDeducciones);
                    IDeduccionService deduccionService = new DeduccionService(_conection, Configuracion);
                    await _deduccuionService.addAsync(deducion);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError($"Error en cargar los datos de deduccion V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }
    }
}
