/*
 * Builds an Impuesto from each transferred-tax node of a payment's taxes and adds it to the
 * ImporteImpuesto through addTrasladado. Unlike the retention reader, it also reads TipoFactor and
 * TasaOCuota and passes the tax code and rate straight to the constructor. Any exception is
 * logged, and the null result is still added.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.Impuestos.Trasladados
{
    public class DeserializadorTraslado
    {

        public void nodoPagoTraslados(XmlNodeList xPagoTraslados, ImporteImpuesto importeImpuestos)
        {

            foreach (XmlNode xPagoTraslado in xPagoTraslados)
            {
                Impuesto impuesto = deserializador(xPagoTraslado);
                importeImpuestos.addTrasladado(impuesto);

            };
        }

        public Impuesto deserializador(XmlNode xPagoTraslado)
        {
            Impuesto impuesto = null;
            try
            {
                double tasa = 0.0;
                double importe = 0.0;

                Concepto concepto = new Concepto();
                string impuestoTrasladado = XMLDocumentUtil.isAttributeOptional(xPagoTraslado, "Impuesto");
                string tipoFactor = XMLDocumentUtil.isAttributeOptional(xPagoTraslado, "TipoFactor");
                tasa = XMLDocumentUtil.isAttributeOptionalDouble(xPagoTraslado, "TasaOCuota");
                importe = XMLDocumentUtil.isAttributeOptionalDouble(xPagoTraslado, "Importe");
                // The tax code and the TasaOCuota rate go into the constructor, while TipoFactor
                // and Importe are set afterwards; each tax gets its own new Concepto.
                impuesto = new Impuesto(impuestoTrasladado, concepto, tasa);
                impuesto.setTipoFactor(tipoFactor);
                impuesto.setImporte(importe);

            }
            catch (Exception e)
            {
                // Nothing is rethrown here, so one bad transfer node does not stop the remaining
                // ones from being read.
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos | Pago | Impuestos | trasladado | " + e.Message,
                   TipoLog.LOG_INFO
                );
            }

            return impuesto;
        }



    }
}
