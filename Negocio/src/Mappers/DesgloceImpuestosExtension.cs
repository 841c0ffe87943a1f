/*
 * Builds a DesgloceImpuestoComprobante from a parsed CFDI Comprobante. The transferred and
 * withheld totals, overall and for IEPS, IVA and ISR, each come from the comprobante's own
 * calculation methods, plus the uppercase UUID of its tax stamp. A failure at any step is logged
 * and the object is returned with the fields set up to that point.
 */
using CFDI.src;
using Common.src.Entidades;
using Common.src.Enum;
using System;
using Common.Loggin;
using Comprobante = CFDI.src.Comprobante;

namespace Negocio.src.Mappers
{
    public static class DesgloceImpuestosExtension
    {
        public static DesgloceImpuestoComprobante Maping(this Comprobante comprobanteCFDI, TipoProcedencia TipoProcedencia)
        {
            DesgloceImpuestoComprobante desgloceImpuesto = new DesgloceImpuestoComprobante();

            try {

                desgloceImpuesto.TotalTrasladado = comprobanteCFDI.calcularTotalTrasladados();
                desgloceImpuesto.TotalTrasladoIEPS = comprobanteCFDI.calcularTotalTrasladadoIEPS();
                desgloceImpuesto.TotalTrasladadoIVA = comprobanteCFDI.calcularTotalTrasladadoIVA();
                desgloceImpuesto.TotalRetenidos = comprobanteCFDI.calcularTotalRetenidos();
                desgloceImpuesto.TotalRetenidoIVA = comprobanteCFDI.calcularTotalRetenidosIVA();
                desgloceImpuesto.TotalRetenidoISR = comprobanteCFDI.calcularTotalRetenidosISR();
                desgloceImpuesto.TotalRetenitoIEPS = comprobanteCFDI.calcularTotalRetenidosIEPS();
                // The UUID is taken last. If this chain throws, all tax totals above are already
                // set in the returned object and only UUID stays unset.
                desgloceImpuesto.UUID = comprobanteCFDI.getTimbreFiscal().getUUID().getUUIDMayusculas();
            
            }catch(Exception e)
            {
                LoggerService.LogError("Error en mapear DesgloceImpuestoComprobante | " + e.Message, TipoLog.LOG_INFO);
            }
            return desgloceImpuesto;
        }
    }
}
