/*
 * Reads the RetencionP nodes of a Pagos 2.0 payment. deserializador builds one RetencionP from
 * each node's ImpuestoP and ImporteP, and nodePagoRetenidos adds every non-null result to the
 * ImpuestosP it is given.
 */
using CFDI.src.Complementos.Pagos;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.Impuestos.Retenciones
{
    /// <summary>
    /// Maps each RetencionP node of a Pagos 2.0 payment onto a RetencionP added to the given
    /// ImpuestosP, logging failures instead of throwing.
    /// </summary>
    public class DeserializadorRetencion20
    {
        public void nodePagoRetenidos(XmlNodeList xPagoRetenidos, ImpuestosP impuestosP)
        {
            foreach (XmlNode xPagoRetenido in xPagoRetenidos)
            {
                RetencionP retencion = deserializador(xPagoRetenido);
                // Null marks a node whose required attribute was missing; it is left out and the
                // loop goes on.
                if (retencion != null)
                    impuestosP.addRetencionP(retencion);
            }
        }

        public RetencionP deserializador(XmlNode xPagoRetenido)
        {
            RetencionP retencion = null;
            try
            {
                // Only the tax and the amount are read, and both are required, so if either is
                // absent the method returns null.
                string impuesto = XMLDocumentUtil.isAttributeRequired(xPagoRetenido, "ImpuestoP");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(xPagoRetenido, "ImporteP");
                retencion = new RetencionP();
                retencion.setImpuestP(impuesto);
                retencion.setImporteP(importe);
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos20 | Pago | ImpuestosP | RetencionP | " + e.Message,
                   TipoLog.LOG_INFO
                );
            }
            return retencion;
        }
    }
}
