using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.Loggin;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using Negocio.Servicio;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.TimbreFiscalAdapter
{
    /// <summary>
    /// Clase para desacoplar el proceso de inserción de datos de un Comprobante Fiscalss
    /// </summary>
    public class LoadTimbreFiscal
    {
        private IDbConnection _conection;
        private ITimbreFiscalService _timbreFiscalService;

        /// <summary>
        /// Build del constructor de la clase LoadTimbreFiscal con la inyecion de dependencia para el IntimbreFiscalServise es decir el valor Neetral Null ;  ITimbreFiscalService timbreFiscalService = null 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="timbreFiscalService"></param>
        public LoadTimbreFiscal(IDbConnection connection,  Configuracion configuracion,  ITimbreFiscalService timbreFiscalService = null)
        {
            _conection = connection;
            // A null service falls back to a TimbreFiscalService built on the same connection and
            // configuracion, so a substitute can be injected instead.
            _timbreFiscalService = timbreFiscalService ?? new TimbreFiscalService(_conection, configuracion, null);
        }

        /// <summary>
        /// Método principal  Load TimbreFiscal 
        /// </summary>
        /// <param name="timbreFiscalCFDI"></param>
        /// <param name="TipoProcedencia"></param>
        public void load(global::CFDI.src.Complementos.TimbreFiscal.TimbreFiscal timbreFiscalCFDI,  TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                // A missing fiscal stamp is skipped silently: nothing is stored and nothing is
                // logged.
                if (timbreFiscalCFDI != null)
                {
                    var timbreFiscal = TimbreFiscalExtension.MapingCFDIToModel(timbreFiscalCFDI, TipoProcedencia, idGuidComprobante);
                    this._timbreFiscalService.add(timbreFiscal);
                }

            }
            catch (Exception ex)
            {
                // Mapping or storage failures are logged with the exception message only and are
                // not rethrown, so the caller cannot tell whether the stamp was saved.
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);

            }
        }
        
        /// <summary>
        /// Método principal  Load TimbreFiscal Async
        /// </summary>
        /// <param name="timbreFiscalCFDI"></param>
        /// <param name="TipoProcedencia"></param>
        public async Task loadAsync(global::CFDI.src.Complementos.TimbreFiscal.TimbreFiscal timbreFiscalCFDI,  TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                if (timbreFiscalCFDI != null)
                {
                    var timbreFiscal = TimbreFiscalExtension.MapingCFDIToModel(timbreFiscalCFDI, TipoProcedencia, idGuidComprobante);
                    // Because the await is inside the try, failures from addAsync are also caught
                    // and logged here, and the returned Task completes without fault.
                    await this._timbreFiscalService.addAsync(timbreFiscal);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);

            }
        }
    }
}
