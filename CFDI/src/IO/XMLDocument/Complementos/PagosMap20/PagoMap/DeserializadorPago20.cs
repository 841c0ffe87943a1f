/*
 * Reads each Pago element of a Pagos20 payments complement into a Pago object and appends it to a
 * Pagos collection. deserializarPagos drives the loop. For each element, deserializarPago builds
 * the Pago from the element's attributes. Then deserializarElementosPago fills in the related
 * documents and tax summaries by handing the matching descendant elements to
 * DeserializadorDocumentorRelacionado20 and DeserializadorImpuestos20. Errors inside these
 * per-element steps are logged and swallowed rather than thrown, so one bad element does not stop
 * the others. The node lists and tax reader found most recently are kept in fields so that Dispose
 * can release them.
 */
using CFDI.src.Complementos.Pago_;
using CFDI.src.Complementos.Pagos;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.Impuestos;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap
{
    /// <summary>
    /// Clase que convierte el xml detalle pago de pagos,
    /// a la clase detallePago.
    /// </summary>
    public class DeserializadorPago20 : IDisposable
    {
        /// <summary>
        /// These hold the lists found for the last Pago processed. Each Pago overwrites them, so
        /// Dispose reaches only the latest ones.
        /// </summary>
        private XmlNodeList _nodoDocumentoRelacionados = null;
        private XmlNodeList _nodoImpuestos = null;
        /// <summary>
        /// Tax reader for the last Pago that had ImpuestosP elements. It is replaced each time such
        /// a Pago is read, and only the newest one is kept for Dispose.
        /// </summary>
        private DeserializadorImpuestos20 _mapImpuestos = null;

        /// <summary>
        /// Deserializador que convierte un nodeXml a la clase Detalle Pago de Pagos.
        /// </summary>
        /// <param name="xPago">Nodo Pago del CFDI</param>
        public void deserializarPagos(XmlNodeList xPago, CFDI.src.Complementos.Pagos_.Pagos _pagos)
        {
            XmlNodeList nodoPagosElemento = null;
            // Each Pago node that reads without error yields one Pago, added to _pagos in document order.
            foreach (XmlNode node in xPago)
            {
                // SelectNodes(".") returns a one-item list holding the node itself, which is the
                // shape the element helpers expect because they read index 0.
                nodoPagosElemento = node.SelectNodes(".");
                Pago pago = deserializarPago(node);
                // A null Pago means reading its attributes failed and was already logged. The node
                // is skipped entirely, so its related documents and taxes are not read and nothing
                // is added to _pagos.
                if (pago == null)
                {
                    continue;
                }
                deserializarElementosPago(nodoPagosElemento, pago);
                _pagos.addPagos(pago);
            }
        }
        /// <summary>
        /// Returns null if any attribute read or object construction before the Pago is created
        /// throws. The error is logged with the Pagos | Pago context.
        /// </summary>
        public Pago deserializarPago(XmlNode xPago)
        {
            Pago pago = null;

            try
            {
                // These defaults are overwritten by the reads below. Any exception from those
                // reads lands in the catch before pago is assigned, which is what makes the method
                // return null.
                DateTime FechaPago = DateTime.MinValue;
                string FormaPago = "";
                string MonedaP = "";
                double TipoCambioP = 0.00D;
                double Monto = 0.00D;
                string NumOperacion = "";
                string RfcEmisorCtaOrd = "";
                string NomBancoOrdExt = "";
                string CtaOrdenante = "";
                string RfcEmisorCtaBen = "";
                string CtaBeneficiario = "";
                string TipoCadPago = "";
                string CertPago = "";
                string CadPago = "";
                string SelloPago = "";

                FechaPago = XMLDocumentUtil.isAttributeRequiredDateTime(xPago, "FechaPago");
                FormaPago = XMLDocumentUtil.isAttributeRequired(xPago, "FormaDePagoP");
                MonedaP = XMLDocumentUtil.isAttributeRequired(xPago, "MonedaP");
                TipoCambioP = XMLDocumentUtil.isAttributeOptionalDouble(xPago, "TipoCambioP");
                Monto = XMLDocumentUtil.isAttributeRequiredDouble(xPago, "Monto");
                NumOperacion = XMLDocumentUtil.isAttributeOptional(xPago, "NumOperacion");
                RfcEmisorCtaOrd = XMLDocumentUtil.isAttributeOptional(xPago, "RfcEmisorCtaOrd");
                NomBancoOrdExt = XMLDocumentUtil.isAttributeOptional(xPago, "NomBancoOrdExt");
                CtaOrdenante = XMLDocumentUtil.isAttributeOptional(xPago, "CtaOrdenante");
                RfcEmisorCtaBen = XMLDocumentUtil.isAttributeOptional(xPago, "RfcEmisorCtaBen");
                CtaBeneficiario = XMLDocumentUtil.isAttributeOptional(xPago, "CtaBeneficiario");
                TipoCadPago = XMLDocumentUtil.isAttributeOptional(xPago, "TipoCadPago");
                CertPago = XMLDocumentUtil.isAttributeOptional(xPago, "CertPago");
                CadPago = XMLDocumentUtil.isAttributeOptional(xPago, "CadPago");
                SelloPago = XMLDocumentUtil.isAttributeOptional(xPago, "SelloPago");


                // FormaDePagoP becomes the payment form of the DetallePago, and the date is set
                // separately. Convert.ToDateTime applied to a DateTime returns the same value.
                DetallePago detallePago = new DetallePago(FormaPago, null);
                detallePago.setFechaPago(Convert.ToDateTime(FechaPago));

                // Only the ordering account gets a ResidenciaFiscal, and it carries the foreign
                // bank name. The beneficiary account is built without one.
                ResidenciaFiscal residenciafiscal = new ResidenciaFiscal();
                residenciafiscal.setNombreBanco(NomBancoOrdExt);

                DetalleCuentaOperadora detalleCtaOrdenante = new DetalleCuentaOperadora(null, null);
                detalleCtaOrdenante.setRFC(new RFC(RfcEmisorCtaOrd));
                detalleCtaOrdenante.setResidenciaFiscal(residenciafiscal);
                detalleCtaOrdenante.setCuenta(CtaOrdenante);

                DetalleCuentaOperadora detalleCtaBeneficiario = new DetalleCuentaOperadora(null, null);
                detalleCtaBeneficiario.setRFC(new RFC(RfcEmisorCtaBen));
                detalleCtaBeneficiario.setCuenta(CtaBeneficiario);

                // Once pago exists, a failure in any later setter still returns this partly filled
                // object rather than null.
                pago = new Pago();
                pago.setMoneda(MonedaP);
                pago.setTipoCambio(TipoCambioP);
                pago.setMonto(Monto);
                pago.setNumeroOperacion(NumOperacion);
                pago.setDetallePago(detallePago);
                pago.setOrdenante(detalleCtaOrdenante);
                pago.setBeneficiario(detalleCtaBeneficiario);
                pago.setTipoCadenaPago(TipoCadPago);
                pago.setCertificadoPago(CertPago);
                pago.setCadenaPago(CadPago);
                pago.setSelloPago(SelloPago);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Pagos | Pago | " + ex.Message);
            }

            return pago;
        }
        public void deserializarElementosPago(XmlNodeList XPago, Pago pago)
        {
            // Related documents are read before taxes. Each helper catches its own errors, so a
            // failure in one does not stop the other. XPago must hold the Pago element at index 0.
            deserializarElementosPagoDocumentosRelacionados(XPago, pago);
            deserializarElementosPagoDocumentosImpuestos(XPago, pago);

        }
        private void deserializarElementosPagoDocumentosRelacionados(XmlNodeList XPago, Pago pago)
        {
            try
            {
                // GetElementsByTagName matches both the local name and the Pagos20 namespace among
                // all descendants of the Pago element, not only its direct children. If index 0 is
                // not an element, the failure is caught and logged.
                _nodoDocumentoRelacionados = ((XmlElement)XPago[0]).GetElementsByTagName("DoctoRelacionado", "http://www.sat.gob.mx/Pagos20");
                if (_nodoDocumentoRelacionados.Count > 0)
                {
                    DeserializadorDocumentorRelacionado20 mapDocumentoRelacionado = new DeserializadorDocumentorRelacionado20();
                    mapDocumentoRelacionado.nodeDocumentoRelacionado(_nodoDocumentoRelacionados, pago);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos DoctoRelacionado | " + ex.Message);
            }
        }
        private void deserializarElementosPagoDocumentosImpuestos(XmlNodeList XPago, Pago pago)
        {
            try
            {
                // ImpuestosP elements are found the same way. A new DeserializadorImpuestos20 is
                // stored in the field for each Pago that has any.
                _nodoImpuestos = ((XmlElement)XPago[0]).GetElementsByTagName("ImpuestosP", "http://www.sat.gob.mx/Pagos20");
                if (_nodoImpuestos.Count > 0)
                {
                    _mapImpuestos = new DeserializadorImpuestos20();
                    _mapImpuestos.deserializarPagoImpuestos(_nodoImpuestos, pago);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos ImpuestosP | " + ex.Message);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each XmlNodeList is cast to IDisposable to release it. Only _mapImpuestos is set to null
        /// afterwards; the list fields keep their references.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoDocumentoRelacionados != null)
                {
                    ((IDisposable)_nodoDocumentoRelacionados).Dispose();
                }

                if (_nodoImpuestos != null)
                {
                    ((IDisposable)_nodoImpuestos).Dispose();
                }

                if (_mapImpuestos != null)
                {
                    _mapImpuestos.Dispose();
                    _mapImpuestos = null;
                }
            }
        }
    }
}
