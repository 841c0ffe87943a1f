/*
 * Stores the employee node of a payroll CFDI, then any subcontracting entries under it. Each call
 * generates a GUID that becomes the employee model's id and the parent id passed to
 * LoadSubContratacionCFDI. That GUID links the employee to the payroll record given by
 * IdGuidNomina and to the document UUID. The employee is added before its subcontracting entries,
 * and the async version awaits both steps in that order. Failures are logged and swallowed.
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
    public class LoadEmpleado
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private INominaEmpleadoService _empleadoService;

        /// <summary>
        /// Defaults to a NominaEmpleadoService over the same connection and configuration when no
        /// service is passed.
        /// </summary>
        public LoadEmpleado(IDbConnection connection, Configuracion configuracion, INominaEmpleadoService empleadoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _empleadoService = empleadoService != null ? empleadoService : new NominaEmpleadoService(_conection, configuracion);
        }

        public void load(global::CFDI.src.Complementos.Nomina.Empleado empleadoCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // A new id per call: repeated loads of one document produce separate employee rows
                // with different ids.
                Guid guid = Guid.NewGuid();
                Empleado empleado = empleadoCFDI.MapingCFDIToModel(UUID, IdGuidNomina, TipoProcedencia, guid.ToString());
                _empleadoService.add(empleado);

                // Subcontracting is loaded only when the list has entries. A null list throws here
                // and is logged by the catch below after the employee has already been added. The
                // child loader is built with its default services over the same connection.
                if (empleadoCFDI.getSubcontratacion().Count > 0)
                {
                    LoadSubContratacionCFDI loadSubContratacion = new LoadSubContratacionCFDI(_conection, configuracion);
                    loadSubContratacion.load(empleadoCFDI.getSubcontratacion(), guid.ToString(), TipoProcedencia, UUID);
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de empleados V12 | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(global::CFDI.src.Complementos.Nomina.Empleado empleadoCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                Guid guid = Guid.NewGuid();
                Empleado empleado = empleadoCFDI.MapingCFDIToModel(UUID, IdGuidNomina, TipoProcedencia, guid.ToString());
                await _empleadoService.addAsync(empleado);

                if (empleadoCFDI.getSubcontratacion().Count > 0)
                {
                    LoadSubContratacionCFDI loadSubContratacions = new LoadSubContratacionCFDI(_conection, configuracion);
                    await loadSubContratacions.loadAsync(empleadoCFDI.getSubcontratacion(), guid.ToString(), TipoProcedencia, UUID);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de empleados V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
