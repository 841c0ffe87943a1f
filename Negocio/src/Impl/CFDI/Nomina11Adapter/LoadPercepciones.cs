/*
 * Stores the perceptions node of a payroll 1.1 complement as a parent record, then hands its
 * detail list to LoadPercepcion. A fresh GUID serves as the parent's own id and as the parent id
 * of every detail, which links them. The parent is added before the details. Errors are logged and
 * swallowed rather than rethrown.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.Entities.Nomina.Nomina11;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.Nomina;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using Negocio.src.Servicio.NominaService.Nomina11;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Contratos;
using Common.src.Model.Nomina._1_1;
using Common.Loggin;
using Percepciones = CFDI.src.Complementos.Nomina.Percepciones;

namespace Negocio.src.Impl.CFDI.Nomina11Adapter
{
    public class LoadPercepciones
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IPercepcionesService _percepcionesService;


        /// <summary>
        /// Only the parent service can be injected. The detail loader is created inside each call
        /// with this instance's connection and configuration.
        /// </summary>
        public LoadPercepciones(IDbConnection connection,
            Configuracion configuracion, IPercepcionesService percepcionesService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _percepcionesService = percepcionesService ?? new PercepcionesService(_conection, configuracion);
        }

        /// <summary>
        /// IdGuidNomina links the parent record to its payroll record. A null node or a failing
        /// insert throws inside the try, is logged, and is not rethrown to the caller.
        /// </summary>
        public void load(Percepciones percepcionesCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {

                Guid guid = Guid.NewGuid();
                AccesoDatos.Entities.Nomina.Nomina11.Percepciones percepciones = PercepcionesExtension.
                    MapingCFDIToModel(percepcionesCFDI, TipoProcedencia, UUID, IdGuidNomina, guid.ToString());
                _percepcionesService.add(percepciones);

                // Details are loaded only when the list has items. LoadPercepcion catches its own
                // errors, so a failing detail is logged there, does not reach this catch, and
                // leaves the parent saved.
                if (percepcionesCFDI.getPercepciones().Count > 0)
                {
                    LoadPercepcion loadpercepcion = new LoadPercepcion(_conection, configuracion);
                    loadpercepcion.load(percepcionesCFDI.getPercepciones(), guid.ToString(), TipoProcedencia, UUID);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de percepciones V11 | " + ex.Message);
            }
        }

        /// <summary>
        /// Same steps as load, with the parent insert awaited before the detail loader runs.
        /// </summary>
        public async Task loadAsync(Percepciones percepcionesCFDI, string IdGuidNomina, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {

                Guid guid = Guid.NewGuid();
                AccesoDatos.Entities.Nomina.Nomina11.Percepciones percepciones = PercepcionesExtension.
                    MapingCFDIToModel(percepcionesCFDI, TipoProcedencia, UUID, IdGuidNomina, guid.ToString());
                await _percepcionesService.addAsync(percepciones);

                if (percepcionesCFDI.getPercepciones().Count > 0)
                {
                    LoadPercepcion loadpercepcion = new LoadPercepcion(_conection, configuracion);
                    await loadpercepcion.loadAsync(percepcionesCFDI.getPercepciones(), guid.ToString(), TipoProcedencia, UUID);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de percepciones V11 | " + ex.Message);
            }
        }
    }
}
