/*
 * Builds an Impuesto from each retention node of a payment's taxes and adds it to the
 * ImporteImpuesto through addRetenido. Each node yields only a tax code and an amount. A node that
 * throws is logged and yields null, which the loop still adds.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.Impuestos.Retenciones
{
    public class DeserializadorRetencion
    {

        public void nodePagoRetenidos(XmlNodeList xPagoRetenidos, ImporteImpuesto importeImpuestos)
        {

            foreach (XmlNode xPagoRetenido in xPagoRetenidos)
            {
                Impuesto impuesto = deserializador(xPagoRetenido);
                importeImpuestos.addRetenido(impuesto);

            };
        }

        public Impuesto deserializador(XmlNode xPagoRetenido)
        {
            Impuesto impuesto = null;
            try
            {
                Concepto concepto = new Concepto();
                string impuestoRetenido = XMLDocumentUtil.isAttributeOptional(xPagoRetenido, "Impuesto");
                double importe = XMLDocumentUtil.isAttributeOptionalDouble(xPagoRetenido, "Importe");
                // No rate is read for a retention, so the constructor gets 0.0 and the tax code is
                // set afterwards through setTipoImpuestos instead of the first constructor
                // argument.
                impuesto = new Impuesto("", concepto, 0.0);
                impuesto.setImporte(importe);
                impuesto.setTipoImpuestos(impuestoRetenido);

            }
            catch (Exception e)
            {
                // The failure is logged and swallowed, and impuesto stays null.
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos | Pago | Impuestos | Retenido | " + e.Message,
                   TipoLog.LOG_INFO
                );
            }

            return impuesto;
        }



    }
}
