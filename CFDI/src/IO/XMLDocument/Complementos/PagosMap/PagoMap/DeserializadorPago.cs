/*
 * Turns the Pago elements of a payment complement into Pago objects and adds them to a Pagos
 * collection. deserializarPagos drives the loop: deserializarPago reads a node's attributes into a
 * new Pago, and deserializarElementosPago then passes the same node to
 * DeserializadorDocumentorRelacionado for its DoctoRelacionado elements and to
 * DeserializadorImpuestos for its Impuestos elements. Both lookups use the Pagos XML namespace.
 * Failures are logged and swallowed at each level rather than thrown to the caller. The node lists
 * and the tax reader are kept in fields that each call overwrites, and Dispose releases whatever
 * the last call left there.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src;
using CFDI.src.Complementos.Pagos;
using CFDI.src.Complementos.Pagos_;
using CFDI.src.Complementos.Pago_;
using CFDI.src.Utils;
using CFDI.src.IO.XMLDocument;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.Impuestos;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.Impuestos.Retenciones;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.DocumentosRelacionados;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap
{
    public class DeserializadorPago : IDisposable
    {
        /// <summary>
        /// DoctoRelacionado elements found under the most recent Pago node. Each call replaces this
        /// list, and Dispose releases it.
        /// </summary>
        XmlNodeList _nodoDocumentoRelacionados = null;
        XmlNodeList _nodoImpuestos = null;
        /// <summary>
        /// A new instance is created for each Pago that has Impuestos, so this field holds only the
        /// one from the latest such Pago, which is the one Dispose releases.
        /// </summary>
        DeserializadorImpuestos _mapImpuestos = null;

        /// <summary>
        /// Expects a list of the Pago elements themselves, not their parent. _pagos must not be
        /// null, because every node that reads successfully is added to it.
        /// </summary>
        public void deserializarPagos(XmlNodeList xPago, Pagos _pagos)
        {
            XmlNodeList xPagoElementos = null;
            // Each Pago node is read in three steps: its attributes, then its nested
            // DoctoRelacionado and Impuestos elements, then it is added to the collection. A node
            // whose attribute read returned null is skipped.
            foreach (XmlNode xPagoNode in xPago)
            {
                // SelectNodes(".") returns a one-item list holding just this node. The element
                // readers need that shape, because they cast item [0] to XmlElement.
                xPagoElementos = xPagoNode.SelectNodes(".");
                Pago pagoTemp = deserializarPago(xPagoNode);
                if (pagoTemp == null)
                {
                    continue;
                }
                deserializarElementosPago(xPagoElementos, pagoTemp);
                _pagos.addPagos(pagoTemp);
            }
        }

        /// <summary>
        /// The Pago is created only after every attribute has been read. An exception from an
        /// attribute read therefore leaves it null, and the caller skips the node. An exception
        /// from a later setter returns the partly filled Pago instead.
        /// </summary>
        public Pago deserializarPago(XmlNode xPago)
        {
            Pago pago = null;
            try
            {
                // Every one of these defaults is overwritten by the reads below; they only fix
                // each variable's type.
                DateTime fechaPago = DateTime.MinValue;
                string formaDePagoP = "";
                string monedaP = "";
                double tipoCambioP = 0;
                double monto = 0;
                string numOperacion = "";
                string rfcEmisorCtaOrd = "";
                string nomBancoOrdExt = "";
                string ctaOrdenante = "";
                string rfcEmisorCtaBen = "";
                string ctaBeneficiario = "";
                string tipoCadPago = "";
                string certPago = "";
                string cadPago = "";
                string selloPago = "";

                // Required attributes go through the isAttributeRequired* helpers and optional
                // ones through isAttributeOptional*. What happens when an attribute is absent is
                // decided inside XMLDocumentUtil.
                fechaPago = XMLDocumentUtil.isAttributeRequiredDateTime(xPago, "FechaPago");
                formaDePagoP = XMLDocumentUtil.isAttributeRequired(xPago, "FormaDePagoP");
                monedaP = XMLDocumentUtil.isAttributeRequired(xPago, "MonedaP");
                tipoCambioP = XMLDocumentUtil.isAttributeOptionalDouble(xPago, "TipoCambioP");
                monto = XMLDocumentUtil.isAttributeRequiredDouble(xPago, "Monto");
                numOperacion = XMLDocumentUtil.isAttributeOptional(xPago, "NumOperacion");
                rfcEmisorCtaOrd = XMLDocumentUtil.isAttributeOptional(xPago, "RfcEmisorCtaOrd");
                nomBancoOrdExt = XMLDocumentUtil.isAttributeOptional(xPago, "NomBancoOrdExt");
                ctaOrdenante = XMLDocumentUtil.isAttributeOptional(xPago, "CtaOrdenante");
                rfcEmisorCtaBen = XMLDocumentUtil.isAttributeOptional(xPago, "RfcEmisorCtaBen");
                ctaBeneficiario = XMLDocumentUtil.isAttributeOptional(xPago, "CtaBeneficiario");
                tipoCadPago = XMLDocumentUtil.isAttributeOptional(xPago, "TipoCadPago");
                certPago = XMLDocumentUtil.isAttributeOptional(xPago, "CertPago");
                cadPago = XMLDocumentUtil.isAttributeOptional(xPago, "CadPago");
                selloPago = XMLDocumentUtil.isAttributeOptional(xPago, "SelloPago");

                // FormaDePagoP and FechaPago are stored on a DetallePago rather than on the Pago
                // itself. The second constructor argument is left null.
                DetallePago detallePago = new DetallePago(formaDePagoP, null);
                // fechaPago is already a DateTime, so Convert.ToDateTime returns the same value.
                detallePago.setFechaPago(Convert.ToDateTime(fechaPago));

                // The foreign bank name NomBancoOrdExt is carried in a ResidenciaFiscal object. It
                // is attached only to the ordering account, not to the beneficiary account.
                var nombreBanco = new ResidenciaFiscal();
                nombreBanco.setNombreBanco(nomBancoOrdExt);

                // Both account objects start from null constructor arguments and are filled
                // through setters. An RFC object is built from whatever value the optional read
                // returned.
                var cuentaOperadoraOrdenante = new DetalleCuentaOperadora(null, null);
                cuentaOperadoraOrdenante.setRFC(new RFC(rfcEmisorCtaOrd));
                cuentaOperadoraOrdenante.setResidenciaFiscal(nombreBanco);
                cuentaOperadoraOrdenante.setCuenta(ctaOrdenante);

                DetalleCuentaOperadora cuentaOperadoraBeneficiario = new DetalleCuentaOperadora(null, null);
                cuentaOperadoraBeneficiario.setRFC(new RFC(rfcEmisorCtaBen));
                cuentaOperadoraBeneficiario.setCuenta(ctaBeneficiario);

                pago = new Pago();
                pago.setMoneda(monedaP);
                pago.setTipoCambio(tipoCambioP);
                pago.setMonto(monto);
                pago.setNumeroOperacion(numOperacion);
                pago.setDetallePago(detallePago);
                pago.setOrdenante(cuentaOperadoraOrdenante);
                pago.setBeneficiario(cuentaOperadoraBeneficiario);
                pago.setTipoCadenaPago(tipoCadPago);
                pago.setCertificadoPago(certPago);
                pago.setCadenaPago(cadPago);
                pago.setSelloPago(selloPago);
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so callers learn of the failure only
                // through the returned value.
                LoggerService.LogError("Error en Deserializar Complemento | Pagos | Pago | " + ex.Message, TipoLog.LOG_INFO);
            }
            return pago;
        }

        /// <summary>
        /// Related documents are added to pago before taxes. Each step catches its own errors, so a
        /// failure in one does not stop the other.
        /// </summary>
        public void deserializarElementosPago(XmlNodeList XPago, Pago pago)
        {
            deserializarElementosPagoDocumentosRelacionados(XPago, pago);
            deserializarElementosPagoDocumentosImpuestos(XPago, pago);
        }

        private void deserializarElementosPagoDocumentosRelacionados(XmlNodeList XPago, CFDI.src.Complementos.Pago_.Pago pago)
        {
            try
            {
                // GetElementsByTagName matches on local name and namespace across all descendants
                // of this Pago at any depth, not only its direct children. The whole list is
                // handed to DeserializadorDocumentorRelacionado in one call.
                _nodoDocumentoRelacionados = ((XmlElement)XPago[0]).GetElementsByTagName("DoctoRelacionado", "http://www.sat.gob.mx/Pagos");
                if (_nodoDocumentoRelacionados.Count > 0)
                {
                    DeserializadorDocumentorRelacionado mapDocumentoRelacionado = new DeserializadorDocumentorRelacionado();
                    mapDocumentoRelacionado.nodeDocumentoRelacionado(_nodoDocumentoRelacionados, pago);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos DoctoRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void deserializarElementosPagoDocumentosImpuestos(XmlNodeList XPago, CFDI.src.Complementos.Pago_.Pago pago)
        {
            try
            {
                // This is the same descendant search, here for Impuestos. The new
                // DeserializadorImpuestos replaces the instance stored in the field by a previous
                // Pago.
                _nodoImpuestos = ((XmlElement)XPago[0]).GetElementsByTagName("Impuestos", "http://www.sat.gob.mx/Pagos");
                if (_nodoImpuestos.Count > 0)
                {
                    _mapImpuestos = new DeserializadorImpuestos();
                    _mapImpuestos.deserializarPagoImpuestos(_nodoImpuestos, pago);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Impuestos | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the node lists and the tax reader left by the latest call. When disposing is
        /// false, nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoDocumentoRelacionados != null)
                {
                    ((IDisposable)this._nodoDocumentoRelacionados).Dispose();
                }
                if (_nodoImpuestos != null)
                {
                    ((IDisposable)this._nodoImpuestos).Dispose();
                }
                if (_mapImpuestos != null)
                {
                    this._mapImpuestos.Dispose();
                    _mapImpuestos = null;
                }
            }
        }
        #endregion
    }
}
