/*
 * Stores the deductions summary of a payroll CFDI, then its individual deduction lines. Each call
 * generates a fresh GUID. The summary model receives that GUID as its own id, along with the
 * payroll id and UUID. LoadDeduccion receives the same GUID as the parent id for every line, so
 * the summary and its lines are linked by that value. A null deductions node is skipped without
 * error, and exceptions are logged rather than rethrown.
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
    public class LoadDeducciones
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IDeduccionesService _deduccionesService;

        /// <summary>
        /// A DeduccionesService over the same connection and configuration is created when no
        /// service is injected.
        /// </summary>
        public LoadDeducciones(IDbConnection connection, Configuracion configuracion, IDeduccionesService deduccionesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _deduccionesService = deduccionesService != null ? deduccionesService : new DeduccionesService(_conection, configuracion);
        }

        public void load(global::CFDI.src.Complementos.Nomina.Deducciones ddeduccionesCFDi, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                if (ddeduccionesCFDi != null)
                {
                    // Generated per call, so loading the same CFDI twice yields two unrelated
                    // summary ids.
                    Guid guid = Guid.NewGuid();
                    Deducciones deducciones = ddeduccionesCFDi.MapingCFDIToModel(UUID, IdGuidNomina, TipoProcedencia, guid.ToString());
                    _deduccionesService.add(deducciones);

                    // The summary is added first, and lines are loaded only when the list is
                    // non-empty. The child loader is built without this class's injected service
                    // and catches and logs its own failures, so an error in a line never reaches
                    // the catch below.
                    if (ddeduccionesCFDi.getDeduccions().Count > 0)
                    {
                        LoadDeduccion deduccion = new LoadDeduccion(_conection, configuracion);
                        deduccion.load(ddeduccionesCFDi.getDeduccions(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de deducciones V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(global::CFDI.src.Complementos.Nomina.Deducciones ddeduccionesCFDi, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                if (ddeduccionesCFDi != null)
                {
                    Guid guid = Guid.NewGuid();
                    Deducciones deducciones = ddeduccionesCFDi.MapingCFDIToModel(UUID, IdGuidNomina, TipoProcedencia, guid.ToString());
                    await _deduccionesService.addAsync(deducciones);

                    if (ddeduccionesCFDi.getDeduccions().Count > 0)
                    {
                        LoadDeduccion loadDeduccion = new LoadDeduccion(_conection, configuracion);
                        await loadDeduccion.loadAsync(ddeduccionesCFDi.getDeduccions(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de deducciones V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
