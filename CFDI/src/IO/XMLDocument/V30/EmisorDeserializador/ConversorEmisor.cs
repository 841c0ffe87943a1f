/*
 * Builds an EmpresaFiscal issuer from the Emisor node list. deserializadorEmisor reads the
 * required rfc and optional nombre attributes from each node. deserializarEmisoresElemets then
 * looks for DomicilioFiscal, ExpedidoEn and RegimenFiscal descendants of the first node in the
 * cfd/3 namespace and passes each non-empty list to its converter, which fills in the address or
 * regimen. Any exception is logged, and the method returns whatever issuer exists at that point,
 * possibly null. The node-list fields keep the last lookup's lists for Dispose.
 */
using CFDI.src.IO.XMLDocument.V30.DomicilioDeserializador;
using CFDI.src.IO.XMLDocument.V30.EmisorDeserializador.DomicilioFiscalDeserializador;
using CFDI.src.IO.XMLDocument.V30.EmisorDeserializador.RegimenFiscalDeserializador;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V30.EmisorDeserializador
{
    public class ConversorEmisor : IDisposable
    {
        // Nodes
        private XmlNodeList _nodoDomicilioFiscal = null;
        private XmlNodeList _nodoExpedidoEn = null;
        private XmlNodeList _nodoRegimenFiscal = null;
        public EmpresaFiscal deserializadorEmisor(XmlNodeList xEmisor)
        {
            EmpresaFiscal emisor = null;
            try
            {
                // Each node replaces emisor, so with two Emisor nodes the second one's rfc and
                // nombre win, while child elements are read from the first node only.
                foreach (XmlElement comprobanteEmisor in xEmisor)
                {
                    string emisorRFC = XMLDocumentUtil.isAttributeRequired(comprobanteEmisor, "rfc");
                    string emisorNombre = XMLDocumentUtil.isAttributeOptional(comprobanteEmisor, "nombre");

                    emisor = new EmpresaFiscal(new RFC(emisorRFC));
                    emisor.setNombre(emisorNombre);
                }
                // This also runs for an empty list. Then emisor is null, XEmisor[0] yields null
                // and the element lookup throws; the catch below logs that and null is returned.
                deserializarEmisoresElemets(xEmisor, emisor);
            }
            catch (Exception e)
            {
                // Errors from the child converters are rethrown and land here too. The returned
                // emisor may then have rfc and nombre set but lack later parts such as the
                // regimen.
                LoggerService.LogError("Error en Deserializar Comprobantes  | Emisor | V30 | " + e.Message, TipoLog.LOG_INFO);
            }
            return emisor;
        }

        public void deserializarEmisoresElemets(XmlNodeList XEmisor, EmpresaFiscal emisor)
        {
          
            try
            {
                // Searches all descendants of the first node, not only its direct children.
                this._nodoDomicilioFiscal = ((XmlElement)XEmisor[0]).GetElementsByTagName("DomicilioFiscal", "http://www.sat.gob.mx/cfd/3");
                this._nodoExpedidoEn = ((XmlElement)XEmisor[0]).GetElementsByTagName("ExpedidoEn", "http://www.sat.gob.mx/cfd/3");
                this._nodoRegimenFiscal = ((XmlElement)XEmisor[0]).GetElementsByTagName("RegimenFiscal", "http://www.sat.gob.mx/cfd/3");

                if (this._nodoDomicilioFiscal.Count > 0)
                {
                    deserializarDomicilioFiscal(this._nodoDomicilioFiscal, emisor);
                }
                if (this._nodoExpedidoEn.Count > 0)
                {
                    deserializarExpedidoEn(this._nodoExpedidoEn, emisor);
                }
                if (this._nodoRegimenFiscal.Count > 0)
                {
                    deserializarRegimenFiscal(this._nodoRegimenFiscal, emisor);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        private void deserializarExpedidoEn(XmlNodeList nodoExpedidoEn, EmpresaFiscal emisor)
        {
            // ExpedidoEn uses the general ConversorDomicilio, whereas the fiscal address uses
            // ConversorDomicilioFiscal.
            ConversorDomicilio conversorDomicilio = new ConversorDomicilio();
            Direccion direccion = conversorDomicilio.deserializador(nodoExpedidoEn);
            emisor.setExpedidoEn(direccion);
        }

        private void deserializarDomicilioFiscal(XmlNodeList nodoDomicilioFiscal, EmpresaFiscal emisor)
        {
            ConversorDomicilioFiscal conversorDomicilio = new ConversorDomicilioFiscal();
            Direccion direccion = conversorDomicilio.deserializador(nodoDomicilioFiscal);
            emisor.setDomicilioFiscal(direccion);
        }

        private void deserializarRegimenFiscal(XmlNodeList nodoRegimenFiscal, EmpresaFiscal emisor)
        {
            ConversorRegimen consersorRegimen = new ConversorRegimen();
            // The regimen converter returns a separate EmpresaFiscal, and only its getRegimen()
            // value is passed to emisor.
            EmpresaFiscal empresaFiscal = consersorRegimen.deserializadorRegimen(nodoRegimenFiscal);
            emisor.setRegimen(empresaFiscal.getRegimen());
        }

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the three lists from the last deserializarEmisoresElemets call; the null checks
        /// cover an instance that never ran it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._nodoDomicilioFiscal != null)
                {
                    ((IDisposable)this._nodoDomicilioFiscal).Dispose();
                }
                if (this._nodoExpedidoEn != null)
                {
                    ((IDisposable)this._nodoExpedidoEn).Dispose();
                }
                if (this._nodoRegimenFiscal != null)
                {
                    ((IDisposable)this._nodoRegimenFiscal).Dispose();
                }


            }
        }
        #endregion

    }
}
