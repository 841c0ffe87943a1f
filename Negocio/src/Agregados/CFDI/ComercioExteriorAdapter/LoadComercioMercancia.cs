/*
 * Stores the goods of a foreign-trade complement. Each item gets a new Guid, is mapped with the
 * foreign-trade parent Guid and added through the goods service. Its specific descriptions are
 * then passed, keyed by the item's Guid, to LoadComercioMercanciaDescripcionesEspecificas. The two
 * methods differ on failure: Load logs and rethrows, while LoadAsync only logs.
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
    /// Clase para cargar las mercancias de los complementos del comercio exterior
    /// </summary>
    public class LoadComercioMercancia
    {
        /// <summary>
        /// Used only to build the descriptions loader for each item.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Holds the injected service, or a ComercioMercanciaService over the same connection and
        /// configuration when that argument is null.
        /// </summary>
        private IComercioMercanciaService _mercanciaService;


        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="mercanciaService"></param>
        public LoadComercioMercancia(IDbConnection connection, Configuracion configuracion, IComercioMercanciaService mercanciaService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            _mercanciaService = mercanciaService != null ? mercanciaService : new ComercioMercanciaService(connection, configuracion);
        }


        /// <summary>
        /// Metodo que me permite cargar los datos de la Mercancia de los complementos cfdi del comercio exterior
        /// </summary>
        /// <param name="mercancias"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public void Load(List<Mercancia> mercancias, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            // Reassigned for each item. After the add it also serves as the parent key of that
            // item's descriptions.
            string idGuidMercancia = "";
            try
            {
                // Items are processed one at a time in list order, and each item's descriptions
                // are stored before the next item is mapped.
                foreach (Mercancia mercancia in mercancias)
                {
                    // With two items, two Guids are made, and each item's descriptions point at
                    // their own item's Guid.
                    Guid guid = Guid.NewGuid();
                    idGuidMercancia = guid.ToString();
                    ComercioMercancia comercioMercancia = mercancia.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidMercancia);
                    _mercanciaService.add(comercioMercancia);

                    //Descripciones Espesificas

                    if (mercancia.getDescripcionesEspecificas().Count > 0)
                    {
                        // An empty description list skips this loader. Only Count is tested, so
                        // getDescripcionesEspecificas() must return a list.
                        var descripciones = new LoadComercioMercanciaDescripcionesEspecificas(this._conection, this._configuracion);
                        descripciones.Load(mercancia.getDescripcionesEspecificas(), idGuidMercancia, TipoProcedencia, UUID);
                    }



                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de la Mercancia comercio exterior | " + ex.Message);
                // throw; rethrows the same exception with its stack trace, so the caller's catch
                // runs too. Items already added remain.
                throw;
            }
        }
        /// <summary>
        /// Metodo que me permite cargar los datos de la Mercancia de forma Async
        /// </summary>
        /// <param name="mercancias"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public async Task LoadAsync(List<Mercancia> mercancias, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidMercancia = "";
            try
            {
                foreach (Mercancia mercancia in mercancias)
                {
                    Guid guid = Guid.NewGuid();
                    idGuidMercancia = guid.ToString();
                    ComercioMercancia comercioMercancia = mercancia.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidMercancia);
                    await _mercanciaService.addAsync(comercioMercancia);

                    //Descripciones Espesificas
                    if (mercancia.getDescripcionesEspecificas().Count > 0)
                    {
                        var descripciones = new LoadComercioMercanciaDescripcionesEspecificas(this._conection, this._configuracion);
                        // guid.ToString() is the same value as idGuidMercancia, the key the
                        // synchronous path passes.
                        await descripciones.LoadAsync(mercancia.getDescripcionesEspecificas(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                // There is no rethrow here, so an awaiting caller sees a completed task even after
                // a failure.
                LoggerService.LogError("Error en cargar los datos de la Mercancia comercio exterior | " + ex.Message);
            }

        }
    }
}
