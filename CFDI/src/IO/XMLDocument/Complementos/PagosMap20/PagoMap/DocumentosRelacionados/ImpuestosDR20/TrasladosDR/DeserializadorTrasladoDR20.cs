/*
 * Reads the TrasladoDR nodes of a Pagos 2.0 related document. deserializador builds one
 * ImpuestosDR per node, and nodoTrasladoDR adds each non-null one to the document's transferred
 * taxes. A failed node is logged and left out while the rest are kept.
 */
using CFDI.src.Complementos.Pagos;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados.ImpuestosDR20.TrasladosDR
{
    /// <summary>
    /// Maps each TrasladoDR node of a Pagos 2.0 related document onto an ImpuestosDR added to the
    /// document's transferred taxes.
    /// </summary>
    public class DeserializadorTrasladoDR20
    {
        public void nodoTrasladoDR(XmlNodeList xTrasladosDR, DocumentoRelacionado documentoRelacionado)
        {
            foreach (XmlNode xTrasladoDR in xTrasladosDR)
            {
                ImpuestosDR traslado = deserializador(xTrasladoDR);
                if (traslado != null)
                    documentoRelacionado.addTrasladoDR(traslado);
            }
        }

        /// <summary>
        /// TasaOCuotaDR and ImporteDR are absent when the factor is Exento and then read as 0.
        /// </summary>
        public ImpuestosDR deserializador(XmlNode xTrasladoDR)
        {
            ImpuestosDR traslado = null;
            try
            {
                // Base, tax and factor type must be present; if any is missing, the throw lands in
                // the catch before an ImpuestosDR is created.
                double baseDR = XMLDocumentUtil.isAttributeRequiredDouble(xTrasladoDR, "BaseDR");
                string impuesto = XMLDocumentUtil.isAttributeRequired(xTrasladoDR, "ImpuestoDR");
                string tipoFactor = XMLDocumentUtil.isAttributeRequired(xTrasladoDR, "TipoFactorDR");
                // Rate and amount use the optional reader, so an Exento entry with base 500 is
                // stored as base 500, rate 0 and amount 0.
                double tasa = XMLDocumentUtil.isAttributeOptionalDouble(xTrasladoDR, "TasaOCuotaDR");
                double importe = XMLDocumentUtil.isAttributeOptionalDouble(xTrasladoDR, "ImporteDR");
                traslado = new ImpuestosDR();
                traslado.setBaseDR(baseDR);
                traslado.setImpuestoDR(impuesto);
                traslado.setTipoFactorDR(tipoFactor);
                traslado.setTasaOCuotaDR(tasa);
                traslado.setImporteDR(importe);
            }
            catch (Exception e)
            {
                // Failures are logged rather than thrown, so the method returns null for that
                // node.
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos20 | DoctoRelacionado | ImpuestosDR | TrasladoDR | " + e.Message,
                   TipoLog.LOG_INFO
                );
            }
            return traslado;
        }
    }
}
