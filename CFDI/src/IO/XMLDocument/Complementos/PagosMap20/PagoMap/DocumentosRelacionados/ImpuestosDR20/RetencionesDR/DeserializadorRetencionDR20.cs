/*
 * Reads the RetencionDR nodes of a Pagos 2.0 related document. deserializador turns one node into
 * an ImpuestosDR, and nodeRetencionDR adds each non-null result to the document's withholdings.
 */
using CFDI.src.Complementos.Pagos;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados.ImpuestosDR20.RetencionesDR
{
    /// <summary>
    /// Maps each RetencionDR node of a Pagos 2.0 related document onto an ImpuestosDR added to the
    /// document's withholdings.
    /// </summary>
    public class DeserializadorRetencionDR20
    {
        public void nodeRetencionDR(XmlNodeList xRetencionesDR, DocumentoRelacionado documentoRelacionado)
        {
            foreach (XmlNode xRetencionDR in xRetencionesDR)
            {
                // A null result means the node failed and was logged. It is skipped, so one bad
                // node does not stop the rest.
                ImpuestosDR retencion = deserializador(xRetencionDR);
                if (retencion != null)
                    documentoRelacionado.addRetencionDR(retencion);
            }
        }

        public ImpuestosDR deserializador(XmlNode xRetencionDR)
        {
            ImpuestosDR retencion = null;
            try
            {
                // Unlike the TrasladoDR reader, this one requires all five attributes, rate and
                // amount included, so any absent one makes the method return null.
                double baseDR = XMLDocumentUtil.isAttributeRequiredDouble(xRetencionDR, "BaseDR");
                string impuesto = XMLDocumentUtil.isAttributeRequired(xRetencionDR, "ImpuestoDR");
                string tipoFactor = XMLDocumentUtil.isAttributeRequired(xRetencionDR, "TipoFactorDR");
                double tasa = XMLDocumentUtil.isAttributeRequiredDouble(xRetencionDR, "TasaOCuotaDR");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(xRetencionDR, "ImporteDR");
                retencion = new ImpuestosDR();
                retencion.setBaseDR(baseDR);
                retencion.setImpuestoDR(impuesto);
                retencion.setTipoFactorDR(tipoFactor);
                retencion.setTasaOCuotaDR(tasa);
                retencion.setImporteDR(importe);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed; the caller sees only the null return.
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos20 | DoctoRelacionado | ImpuestosDR | RetencionDR | " + e.Message,
                   TipoLog.LOG_INFO
                );
            }
            return retencion;
        }
    }
}
