/*
 * Maps the separation and indemnification block of a payroll 1.2 CFDI complement into a
 * SeparacionIndemnizacion model and stores it through an ISeparacionIndemnizacionService. Each
 * call handles a single block. The block is linked to its parent by IdGuidPercepciones and tagged
 * with the UUID and procedencia. Both methods map and then add inside one try, logging any
 * failure.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.Entities.Nomina.Nomina12;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{
    public class LoadSeparacionIndemnizacion
    {
        private readonly Configuracion configuracion;
        private ISeparacionIndemnizacionService _separacionService;
        private IDbConnection _conection;

        public LoadSeparacionIndemnizacion(IDbConnection connection, Configuracion configuracion , ISeparacionIndemnizacionService separacionService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // Defaults to a SeparacionIndemnizacionService on the supplied connection and
            // configuration when no service is injected.
            _separacionService = separacionService ?? new SeparacionIndemnizacionService(_conection, configuracion);
        }

        /// <summary>
        /// No null check is made here; any exception the mapper raises is caught below and logged.
        /// </summary>
        public void load(global::CFDI.src.Complementos.Nomina.SeparacionIndemimnizacion separacionIndemimnizacionCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                SeparacionIndemnizacion separacioIndemizacion = SeparacionIndemimnizacionExtension.MapingCFDIToModel(separacionIndemimnizacionCFDI, UUID, TipoProcedencia, IdGuidPercepciones);
                _separacionService.add(separacioIndemizacion);
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is rethrown, so the caller continues as
                // if the block had been stored.
                LoggerService.LogError("Error en cargar los datos de separacionIndemización V12 | " + ex.Message);
            }
        }

        public async Task loadAsync(global::CFDI.src.Complementos.Nomina.SeparacionIndemimnizacion separacionIndemimnizacionCFDI, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                var sepacion = SeparacionIndemimnizacionExtension.MapingCFDIToModel(separacionIndemimnizacionCFDI, UUID, TipoProcedencia, IdGuidPercepciones);
                // Awaiting the add keeps its exceptions inside this try, so the returned Task
                // completes normally even when the save fails.
                await _separacionService.addAsync(sepacion);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de separacionIndemización V12 | " + ex.Message);
            }
        }
    }
}
