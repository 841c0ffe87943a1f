/*
 * Maps each disability entry of a payroll 1.1 complement to an Incapacidad entity, with the
 * payroll key IdGuidNomina passed to the mapper, and stores it. Both methods walk the list in
 * order, creating an IncapacidadesService on the shared connection and configuration for each
 * entry and adding through it. loadAsync awaits every insert before moving on. Exceptions are
 * logged and not rethrown, so LoadNomina does not see them, and entries already added stay stored.
 */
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
    public class LoadIncapacidad
    {
        private System.Data.IDbConnection _conection;
        /// <summary>
        /// Kept so the services built for each entry get the same configuration.
        /// </summary>
        private readonly Configuracion configuracion;

        private IIncapacidadesService _incapacidadesService;    
        public LoadIncapacidad(System.Data.IDbConnection connection, Configuracion configuracion, IIncapacidadesService incapacidadesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;

            _incapacidadesService = incapacidadesService ?? new IncapacidadesService(_conection, configuracion, null); 
        }

       
        public void load( List<Incapacidad> incapacidades, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // An empty list adds nothing; LoadNomina calls this only when its list has
                // entries.
                foreach (var incapacidadCFDI in incapacidades)
                {
                    // The fully qualified name separates the stored entity from the CFDI
                    // Incapacidad type of the same name in the input list.
                    AccesoDatos.Entities.Nomina.Nomina11.Incapacidad incapacidad = IncapacidadExtension.MapingCFDIToModel(incapacidadCFDI, TipoProcedencia, UUID, IdGuidNomina);

                    IncapacidadesService incapacidadService = new IncapacidadesService(_conection, configuracion);
                    incapacidadService.add(incapacidad);
                }

            }
            catch (Exception ex)
            {

                LoggerService.LogError($"Error en cargar los datos de incapacidades V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        public async Task loadAsync(List<Incapacidad> incapacidades, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var incapacidadCFDI in incapacidades)
                {
                    AccesoDatos.Entities.Nomina.Nomina11.Incapacidad incapacidad = IncapacidadExtension.MapingCFDIToModel(incapacidadCFDI, TipoProcedencia, UUID, IdGuidNomina);

                    IncapacidadesService incapacidadService = new IncapacidadesService(_conection, configuracion);
                    await incapacidadService.addAsync(incapacidad);
                }

            }
            catch (Exception ex)
            {

                LoggerService.LogError($"Error en cargar los datos de incapacidades V11 | {ex.Message}", TipoLog.LOG_INFO);
            }
        }
    }
}
