/*
 * Stores the owners of a foreign-trade complement, one record per owner in the list. Each is
 * mapped with a new Guid and the foreign-trade parent Guid and added through the owner service.
 * Load adds them one after another, and LoadAsync awaits each add before the next. Owners have no
 * child sections, so nothing else is loaded.
 */
using CFDI.src.Complementos.Comercio_Exterior;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Negocio.src.Servicio.CFDI.Comercio_Exterior;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.CFDI.ComercioExteriorAdapter
{
    /// <summary>
    /// Clase para cargar los datos de la informacion del propietario del comercio exterior
    /// </summary>
    public class LoadComercioPropietario
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Holds the injected service, or a ComercioPropietarioService built from the connection
        /// and configuration when that argument is null.
        /// </summary>
        private IComercioPropietarioService _propietarioService;

        /// <summary>
        /// Constructor de la clase 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="propietarioService"></param>
        public LoadComercioPropietario(IDbConnection connection, Configuracion configuracion, IComercioPropietarioService propietarioService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            _propietarioService = propietarioService != null ? propietarioService : new ComercioPropietarioService(connection, configuracion);
        }

        /// <summary>
        /// METODO PARA CARGAR LOS DATOS DEL PROPIETARIO DEL COMERCIO EXTERIOR
        /// </summary>
        /// <param name="propietarios"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public void Load(List<Propietario> propietarios, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            // Only feeds the mapper; no child record is keyed on it.
            string idGuidProietario = "";
            try
            {
                // A null list throws at the foreach and ends in the catch; an empty list adds
                // nothing and returns.
                foreach (Propietario propietario in propietarios)
                {
                    // Each owner gets a fresh Guid, so three owners get three distinct ids even
                    // when their data is identical.
                    Guid guid = Guid.NewGuid();
                    idGuidProietario = guid.ToString();
                    ComercioPropietarios comercioPropietario = propietario.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidProietario);
                    _propietarioService.add(comercioPropietario);
                }
            }
            catch (Exception ex)
            {

                // The error is only logged. Owners added before the failing one stay, the rest are
                // skipped, and LoadComercioExterior continues with goods.
                LoggerService.LogError("Error en cargar los datos del Propietario Comercio Exterior | " + ex.Message);
            }
        }

        /// <summary>
        /// METODO ASYNC PARA CARGAR LOS DATOS DEL PROPIETARIO DEL COMERCIO EXTERIOR
        /// </summary>
        /// <param name="propietarios"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public async Task LoadAsync(List<Propietario> propietarios, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidProietario = "";
            try
            {
                foreach (Propietario propietario in propietarios)
                {
                    Guid guid = Guid.NewGuid();
                    idGuidProietario = guid.ToString();
                    ComercioPropietarios comercioPropietario = propietario.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidProietario);
                    // Each add is awaited before the next owner is mapped, so the order matches
                    // Load.
                    await _propietarioService.addAsync(comercioPropietario);
                }
            }
            catch (Exception ex)
            {

                // As in Load, the task completes normally after a logged failure.
                LoggerService.LogError("Error en cargar los datos del Propietario Comercio Exterior | " + ex.Message);
            }
        }
    }
}
