using CFDI.src.Complementos.Pagos;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.Impuestos.Trasladados
{
    /// <summary>
    /// Maps each TrasladoP node of a Pagos 2.0 payment onto a TrasladoP added to the given
    /// ImpuestosP, logging failures instead of throwing.
    /// </summary>
    public class DeserializadorTraslado20
    {
        public void nodoPagoTraslados(XmlNodeList xPagoTraslados, ImpuestosP impuestosP)
        {
            foreach (XmlNode xPagoTraslado in xPagoTraslados)
            {
                TrasladoP traslado = deserializador(xPagoTraslado);
                if (traslado != null)
                    impuestosP.addTrasladoP(traslado);
            }
        }

        /// <summary>
        /// BaseP, ImpuestoP and TipoFactorP are required; TasaOCuotaP and ImporteP are absent when
        /// the factor is Exento and then read as 0.
        /// </summary>
        public TrasladoP deserializador(XmlNode xPagoTraslado)
        {
            TrasladoP traslado = null;
            try
            {
                double baseP = XMLDocumentUtil.isAttributeRequiredDouble(xPagoTraslado, "BaseP");
                string impuesto = XMLDocumentUtil.isAttributeRequired(xPagoTraslado, "ImpuestoP");
                string tipoFactor = XMLDocumentUtil.isAttributeRequired(xPagoTraslado, "TipoFactorP");
                double tasa = XMLDocumentUtil.isAttributeOptionalDouble(xPagoTraslado, "TasaOCuotaP");
                double importe = XMLDocumentUtil.isAttributeOptionalDouble(xPagoTraslado, "ImporteP");
                traslado = new TrasladoP();
                traslado.setBaseP(baseP);
                traslado.setImpuestoP(impuesto);
                traslado.setTipoFactorP(tipoFactor);
                traslado.setTasaOCuotaP(tasa);
                traslado.setImporteP(importe);
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos20 | Pago | ImpuestosP | TrasladoP | " + e.Message,
                   TipoLog.LOG_INFO
                );
            }
            return traslado;
        }
    }
}
