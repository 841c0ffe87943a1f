/*
 * Maps the employment subsidy of a payroll 1.2 CFDI complement into a SubsidioAlEmpleo model and
 * stores it through an ISubsidioAlEmpleoService. Each call handles one subsidy, linked to its
 * parent by IdGuiOtroPago and tagged with the UUID and procedencia. Failures are logged and
 * swallowed.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.Entities.Nomina.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadSubsidioEmpleo
    {
        private readonly Configuracion configuracion;
        private ISubsidioAlEmpleoService _subsidioAlEmpleoService;
        private IDbConnection _conection;

        public LoadSubsidioEmpleo(IDbConnection connection, Configuracion configuracion, ISubsidioAlEmpleoService subsidioAlEmpleoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // When no service is passed, a SubsidioAlEmpleoService is created on the same
            // connection and configuration.
            _subsidioAlEmpleoService = subsidioAlEmpleoService ?? new SubsidioAlEmpleoService(_conection, configuracion);
        }

        public void load(global::CFDI.src.Complementos.Nomina.SubsidioEmpleo subsidioEmpleo, string IdGuiOtroPago, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // Mapping and saving share one try, so a failure in either step is logged with its
                // message and never reaches the caller; if mapping fails, nothing is stored.
                SubsidioAlEmpleo subsidio = SubsidioEmpleoExtension.MapingCFDIToModel(subsidioEmpleo, UUID, TipoProcedencia, IdGuiOtroPago);
                _subsidioAlEmpleoService.add(subsidio);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de SubsidioEmpleo V12 | " + ex.Message);
            }
        }

        public async Task loadAsync(global::CFDI.src.Complementos.Nomina.SubsidioEmpleo subsidioEmpleo, string IdGuiOtroPago, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                var subsidio = SubsidioEmpleoExtension.MapingCFDIToModel(subsidioEmpleo, UUID, TipoProcedencia, IdGuiOtroPago);
                // Exceptions from the awaited add are caught below, so the returned Task completes
                // normally even when the save fails.
                await _subsidioAlEmpleoService.addAsync(subsidio);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de SubsidioEmpleo V12 | " + ex.Message);
            }
        }
    }
}
