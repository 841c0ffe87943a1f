/*
 * Returns the Comprobante held by the SAT builder as the result of an extension Maping call; the
 * try block holds no mapping steps, so the object comes back as the builder holds it.
 */
using CFDI.src;
using CFDI.src.Complementos.Nomina;
using CFDI.src.Complementos.Pagos;
using Common.src.Entidades;
using Common.src.Enum;
using Common.Loggin;
using Common.Utilerias;
using Negocio.src.Builder;
using System;
using Comprobante = CFDI.src.Comprobante;

namespace Negocio.src.Mappers.Ext
{
    public static class ComprobanteComplementoExtension
    {
        /// <summary>
        ///  Mapeo de los complementos del comprobante
        /// </summary>        
        public static Comprobante Maping(this ParametrosManagerCSReporterSATBuilder parametros)
        {
            // Fetched before the try so the return below has a value even if the catch path is
            // taken.
            var comprobante = parametros.getComprobanteCFDI();
            try
            {
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobanteComplementoExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            return comprobante;
        }

      
    }

}
