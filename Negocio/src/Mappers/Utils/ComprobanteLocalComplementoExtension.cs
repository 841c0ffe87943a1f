/*
 * Returns the local builder's Comprobante through a plain static Maping with an empty try. Because
 * it is not an extension method, it is called as
 * ComprobanteLocalComplementoExtension.Maping(parametros). ValidacionComprobanteExtension declares
 * no members.
 */
using CFDI.src;
using CFDI.src.Complementos.Nomina;
using CFDI.src.Complementos.Pagos;
using Common.Loggin;
using Common.src.Utilerias;
using Negocio.src.Builder;
using System;

namespace Negocio.src.Mappers.Utils
{
    public class ComprobanteLocalComplementoExtension
    {
        /// <summary>
        ///  Mapeo de los complementos del comprobante local
        /// </summary>        
        public static Comprobante Maping(ParametrosManagerCSReporterLocalBuilder parametros)
        {
            var comprobante = parametros.getComprobanteCFDI();
            try
            {
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobanteComplementoExtension | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return comprobante;
        }
    }
    public class ValidacionComprobanteExtension
    {

    }
}
