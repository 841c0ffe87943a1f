/*
 * Maps a payroll AccionesTitulo node from a CFDI into an AccionTitulo entity and stores it through
 * an IAccionesOTitulosService. load and loadAsync share that one path: map, then add or addAsync.
 * If no service is injected, the constructor builds an AccionesOTitulosService on the same
 * connection and configuracion. Mapping and storage errors are logged and swallowed, so callers
 * get no signal of failure.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.Loggin;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.Nomina12Adapter
{

    public class LoadAccionesTitulo
    {
        /// <summary>
        /// Used only to build the default service in the constructor.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion configuracion;

        private IAccionesOTitulosService _accionesOtituloService;

        public LoadAccionesTitulo(IDbConnection connection, Configuracion configuracion, IAccionesOTitulosService accionesOTituloService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A null argument means the default service is built, so tests can pass their own
            // IAccionesOTitulosService.
            _accionesOtituloService = accionesOTituloService ?? new AccionesOTitulosService(_conection, configuracion, null);
        }

        /// <summary>
        /// Método principal Load Nomina 12
        /// </summary>
        /// <param name="accionesTituloCFDI"></param>
        public void load(global::CFDI.src.Complementos.Nomina.AccionesTitulo accionesTituloCFDI, String IdGuidPercepcion, TipoProcedencia TipoProcedencia,String UUID)
        {
            try
            {
                // The mapper takes UUID before TipoProcedencia and IdGuidPercepcion last, an order
                // that differs from this method's parameters.
                AccesoDatos.Entities.Nomina.Nomina12.AccionTitulo accionesTitulos = AccionesOTitulosExtension.MapingCFDIToModel(accionesTituloCFDI, UUID, TipoProcedencia, IdGuidPercepcion);

                _accionesOtituloService.add(accionesTitulos);
            }
            catch (Exception ex)
            {
                // Catches failures from both mapping and add; nothing is rethrown.
                LoggerService.LogError("Error en cargar los datos de AccionesOTitulos V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Because addAsync is awaited inside the try, a faulted task is caught and logged here
        /// rather than reaching the caller.
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.Nomina.AccionesTitulo accionesTituloCFDI, String IdGuidPercepcion, TipoProcedencia TipoProcedencia, String UUID)
        {
            try
            {
                AccesoDatos.Entities.Nomina.Nomina12.AccionTitulo accionesTitulos = AccionesOTitulosExtension.MapingCFDIToModel(accionesTituloCFDI, UUID, TipoProcedencia, IdGuidPercepcion);

                await _accionesOtituloService.addAsync(accionesTitulos);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de AccionesOTitulos V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
