/*
 * Stores the construction partial-services complement of an invoice and then its property data.
 * When the complement is present, a new GUID becomes its key. That key goes to the mapper together
 * with the UUID, the origin type and the invoice's GUID. The row is then added through a
 * ParcialConstruccionService created at that moment. The same key is handed to
 * LoadParcialConstruccionInmueble as the parent of the property rows. A null complement writes
 * nothing. Both methods log a failure with a fixed prefix and return without rethrowing.
 */
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Contratos.Parcial_Construccion;
using AccesoDatos.src.Repositorios.Parcial_Construccion;
using CFDI;
using CFDI.src.Complementos.Servicio_Parciales_Construccion;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Contratos.Parcial_Construccion;
using Negocio.src.Mapping.CFDIApi.Parcial_Construccion;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.src.Servicio.CFDI.Parcial_Construccion;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.CFDI.ParcialConstruccionAdapter
{
    public class LoadParcialConstruccion
    {
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        private IParcialConstruccionService _parcialConstruccionService;
        private IParcialConstruccionRepository _parcialConstruccionRepository;
     

        public LoadParcialConstruccion(IDbConnection connection, Configuracion configuracion, IParcialConstruccionRepository parcialConstruccionService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // When no repository is given, a ParcialConstruccionRepository is built on the same
            // connection and configuration.
            _parcialConstruccionRepository = parcialConstruccionService ?? new ParcialConstruccionRepository(_conection, configuracion);
        }

        /// <summary>
        /// Metodo para cargar el complemento de servicios parciales de construccion
        /// </summary>
        public void load(ServicioParcialesConstruccion parcialCFDI, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                // The key stays empty unless a complement is present; in that case a new GUID
                // string replaces it.
                string idGuidParcialConstruccion  = "";
                
                if (parcialCFDI != null)
                {
                    Guid idGuidParcialConstruccionGuid = Guid.NewGuid();
                    idGuidParcialConstruccion = idGuidParcialConstruccionGuid.ToString();
                    var parcialConstruccion = parcialCFDI.MapingCFDIToModel(idGuidParcialConstruccion, UUID, TipoProcedencia, idGuidComprobante);
                    // The service is created on each call over the shared connection and stored in
                    // the field, replacing any earlier instance.
                    _parcialConstruccionService = new ParcialConstruccionService(_conection, configuracion);
                  
                    // The parent row is added before the property loader runs, and that loader
                    // receives the parent's key.
                    _parcialConstruccionService.add(parcialConstruccion);

                    LoadParcialConstruccionInmueble parcialConstruccionInmueble = new LoadParcialConstruccionInmueble(_conection, configuracion);
                    parcialConstruccionInmueble.load(parcialCFDI?.getInmueble(), idGuidParcialConstruccion, UUID, TipoProcedencia);
                }
            }
            catch (Exception ex)
            {
                // Errors from the mapper, the insert or the property step are logged and
                // swallowed. If the property step throws after the insert, the complement row is
                // already added.
                LoggerService.LogError("Error en cargar el complemento servicio parciales de construccion | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Metodo para cargar de forma async el complemento de servicios parciales de construccion
        /// </summary>
        public async Task loadAsync(ServicioParcialesConstruccion parcialCFDI, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                string idGuidParcialConstruccion = "";
                if (parcialCFDI != null)
                {
                    Guid idGuidParcialConstruccionGuid = Guid.NewGuid();
                    idGuidParcialConstruccion = idGuidParcialConstruccionGuid.ToString();
                    var parcial = parcialCFDI.MapingCFDIToModel(idGuidParcialConstruccion, UUID, TipoProcedencia, idGuidComprobante);
                    _parcialConstruccionService = new ParcialConstruccionService(_conection, configuracion);

                    // Awaiting the insert before the property loader starts keeps the parent row
                    // ahead of its children.
                    await _parcialConstruccionService.addAsync(parcial);

                    LoadParcialConstruccionInmueble loadInmueble = new LoadParcialConstruccionInmueble(_conection, configuracion);
                    await loadInmueble.loadAsync(parcialCFDI?.getInmueble(), idGuidParcialConstruccion, UUID, TipoProcedencia);
                }
               

            }
            catch (Exception ex)
            {
                // Handled as in load: the error is logged and not rethrown.
                LoggerService.LogError("Error en cargar el complemento servicio parciales de construccion | " + ex.Message, TipoLog.LOG_INFO);
            }
        }


    }
}
