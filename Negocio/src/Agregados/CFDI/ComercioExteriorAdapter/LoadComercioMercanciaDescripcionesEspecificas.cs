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
    /// Clase para cargar las descripciones del cfd de las Mercancias del comercio exterior
    /// </summary>
    public class LoadComercioMercanciaDescripcionesEspecificas
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private IComercioMercanciaDescripcionesEspecificasService _descripcionesEspecificasService;

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="descripcionesEspecificasService"></param>
        public LoadComercioMercanciaDescripcionesEspecificas(IDbConnection connection, Configuracion configuracion, IComercioMercanciaDescripcionesEspecificasService descripcionesEspecificasService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            // A default service on the shared connection is used unless one is injected, which
            // allows a substitute to be passed in.
            _descripcionesEspecificasService = descripcionesEspecificasService != null ? descripcionesEspecificasService : new ComercioMercanciaDescripcionesEspecificasService(connection, configuracion);
        }

        /// <summary>
        /// METODO Que me permite guardar las descripciones de la Mercancias del CFD
        /// </summary>
        /// <param name="descripcion"></param>
        /// <param name="IdGuidMercancia"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="uuid"></param>
        public void Load(List<ComercioDescripcionesEspecificas> descripcion, string IdGuidMercancia, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // Descriptions are inserted one after another; an empty list inserts nothing and a
                // null list raises into the catch.
                foreach (ComercioDescripcionesEspecificas descrip in descripcion)
                {
                    // No new identifier is made here; each description is linked only to its goods
                    // item through IdGuidMercancia and uuid.
                    ComercioMercanciaDesripcionesEspecificas comercioDescripcionesEspecificas = descrip.MapingCFDIToModel(TipoProcedencia, IdGuidMercancia, uuid);
                    // If one insert fails, the remaining descriptions are skipped but the earlier
                    // ones stay saved, because the whole loop shares one try.
                    _descripcionesEspecificasService.add(comercioDescripcionesEspecificas);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the goods loader continues with its
                // next item.
                LoggerService.LogError("Error en cargar los datos de las descripciones especificas comercio exterior | " + ex.Message);
            }
        }

        /// <summary>
        /// Metodo que me permite guardar de forma Async las descripciones de la mercancia del complemento
        /// </summary>
        /// <param name="descripcion"></param>
        /// <param name="IdGuidMercancia"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="uuid"></param>
        public async Task LoadAsync(List<ComercioDescripcionesEspecificas> descripcion, string IdGuidMercancia, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                foreach (ComercioDescripcionesEspecificas descrip in descripcion)
                {
                    ComercioMercanciaDesripcionesEspecificas comercioDescripcionesEspecificas = descrip.MapingCFDIToModel(TipoProcedencia, IdGuidMercancia, uuid);
                    // Each insert is awaited before the next description is mapped, which keeps
                    // the insert order the same as the list order.
                    await _descripcionesEspecificasService.addAsync(comercioDescripcionesEspecificas);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de las descripciones especificas comercio exterior | " + ex.Message);
            }
        }
    }
}
