/*
 * Maps one property of a partial construction complement to an entity tied to its parent
 * complement's identifier and inserts it, in either a blocking or an awaited form. Each load call
 * builds a fresh ParcialConstruccionInmuebleService on the shared connection and configuration.
 * Exceptions from mapping or insert are logged and swallowed, so LoadParcialConstruccion carries
 * on after a failed property.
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
    /// <summary>
    /// Loads the property of a partial construction complement under its parent identifier.
    /// </summary>
    public class LoadParcialConstruccionInmueble
    {
        /// <summary>
        /// Shared connection handed to every service the load methods build.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion configuracion;
        /// <summary>
        /// Reassigned on each load or loadAsync call, so it holds only the service from the latest
        /// call.
        /// </summary>
        private IParcialConstruccionInmuebleService _parcialConstruccionInmuebleService;
        private IParcialConstruccionInmuebleRepository _parcialConstruccionInmuebleRepository;
       
        /// <summary>
        /// The optional argument sets a repository field; inserts go through a service created in
        /// each call.
        /// </summary>
        public LoadParcialConstruccionInmueble(IDbConnection connection, Configuracion configuracion, IParcialConstruccionInmuebleRepository parcialConstruccionInmuebleRepository = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            _parcialConstruccionInmuebleRepository = parcialConstruccionInmuebleRepository ?? new ParcialConstruccionInmuebleRepository(_conection, configuracion);
        }


        /// <summary>
        /// The parent identifier is the Guid string generated by LoadParcialConstruccion for the
        /// complement row it inserted just before this call.
        /// </summary>
        internal void load(global::CFDI.src.Complementos.Servicio_Parciales_Construccion.Inmueble inmuebleCFDI, string idGuidPacialConstruccion, string UUID, TipoProcedencia TipoProcedencia)
        {

            // A null property makes the mapping call fail or produce an invalid record; either way
            // any exception is logged here with the bare message and no context.
            try
            {
                var inmueble = inmuebleCFDI.MapingCFDIToModel(idGuidPacialConstruccion, UUID, TipoProcedencia);
                _parcialConstruccionInmuebleService = new ParcialConstruccionInmuebleService(_conection, configuracion);

                _parcialConstruccionInmuebleService.add(inmueble);

            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }

           
        }

        /// <summary>
        /// Same mapping and insert as load, with the insert awaited so the caller resumes only
        /// after the row is added or the error is logged.
        /// </summary>
        internal async Task loadAsync(global::CFDI.src.Complementos.Servicio_Parciales_Construccion.Inmueble inmuebleCFDI, string idGuidPacialConstruccion, string UUID, TipoProcedencia TipoProcedencia)
        {
            // As in load, failures are not rethrown, so the returned task always completes without
            // fault.
            try
            {
                var inmueble = inmuebleCFDI.MapingCFDIToModel(idGuidPacialConstruccion, UUID, TipoProcedencia);
                _parcialConstruccionInmuebleService = new ParcialConstruccionInmuebleService(_conection, configuracion);
                await _parcialConstruccionInmuebleService.addAsync(inmueble);

            }
            catch(Exception ex)
            {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
