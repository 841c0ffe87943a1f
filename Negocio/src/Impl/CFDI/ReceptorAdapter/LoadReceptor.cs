using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.Loggin;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.ReceptorAdapter
{
    /// <summary>
    /// Clase para desacoplar el proceso de inserción de datos de un Comprobante Fiscal  Receptor
    /// </summary>
    public class LoadReceptor
    {
        private IDbConnection _conection;
        private IReceptorService _receptorService;


        /// <summary>
        /// Build del constructor de la clase LoadReceptor con la inyecion de dependencia para el IReceptorService es decir el valor Neetral Null ;  IReceptorService receptorService = null 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="receptorService"></param>
        public LoadReceptor(IDbConnection connection,  Configuracion configuracion, IReceptorService receptorService = null)
        {
            this._conection = connection;
            // A null service falls back to a ReceptorService on the same connection and
            // configuracion.
            this._receptorService = receptorService ?? new ReceptorService(this._conection, configuracion, null);
        }

        /// <summary>
        /// Método principal Load Receptor 
        /// </summary>
        /// <param name="receptorCFDI"></param>
        /// <param name="TipoProcedencia"></param>
        public void load(global::CFDI.src.EmpresaFiscal receptorCFDI, TipoProcedencia TipoProcedencia, String UUID, string idGuidComprobante)
        {
            try
            {
                // receptorCFDI is passed to the mapping as given, with no null check here.
                // Anything the mapping or the service throws is logged and not rethrown.
                var receptorModel = ReceptorExtension.MapingCFDIToModel(receptorCFDI, TipoProcedencia, UUID, idGuidComprobante);
                this._receptorService.add(receptorModel);

            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, with no prefix naming the receptor step.
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);

            }
        }

        /// <summary>
        /// Método principal Load Receptor 
        /// </summary>
        /// <param name="receptorCFDI"></param>
        /// <param name="TipoProcedencia"></param>
        public async Task loadAsync(global::CFDI.src.EmpresaFiscal receptorCFDI, TipoProcedencia TipoProcedencia, String UUID, string idGuidComprobante)
        {
            try
            {
                var receptorModel = ReceptorExtension.MapingCFDIToModel(receptorCFDI, TipoProcedencia, UUID, idGuidComprobante);
                // Because the await is inside the try, failures from addAsync are also logged
                // here, and the returned Task never faults.
                await this._receptorService.addAsync(receptorModel);

            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);

            }
        }
    }
}
