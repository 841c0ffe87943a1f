/*
 * Builds an EmpresaFiscal for the CFDI 3.2 issuer from the Emisor node list. deserializadorEmisor
 * reads the rfc and nombre attributes, then deserializarEmisoresElemets looks under the first
 * Emisor element for DomicilioFiscal, ExpedidoEn and RegimenFiscal and hands each to its own
 * converter, which fills the same emisor. The node lists it finds are kept in fields so Dispose
 * can release them later. Exceptions raised below deserializadorEmisor are logged there and not
 * rethrown, so the caller gets a null or partly filled emisor rather than an exception.
 */
using CFDI.src.IO.XMLDocument.V32.EmisorDeserializador;
using CFDI.src.IO.XMLDocument.V32.EmisorDeserializador.DomicilioFiscalDeserializador;
using CFDI.src.IO.XMLDocument.V32.EmisorDeserializador.RegimenFiscalDeserializador;
using CFDI.src.Utils;
using XMLDomicilioDeserializador = CFDI.src.IO.XMLDocument.V32.DomicilioDeserializador.ConversorDomicilio;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.EmisorDeserializador
{
    public class ConversorEmisor : IDisposable {


        #region NODOS
        /// <summary>
        /// Descendant lists found under the first Emisor element, written by
        /// deserializarEmisoresElemets and read again only by Dispose.
        /// </summary>
        private XmlNodeList _nodoDomicilioFiscal = null;

        private XmlNodeList _nodoExpedidoEn = null;

        private XmlNodeList _nodoRegimenFiscal = null;
        #endregion
        /// <summary>
        /// Returns null when the list is empty, or when reading the first element's attributes
        /// throws before emisor is created; every failure is logged with LOG_INFO and swallowed.
        /// </summary>
        public EmpresaFiscal deserializadorEmisor(XmlNodeList xEmisor)
        {
            EmpresaFiscal emisor = null;
            try
            {
                // With several elements each one replaces emisor, so the last element's rfc and
                // nombre win, while the child nodes below are still read from element [0].
                foreach (XmlElement xComp in xEmisor)
                {

                    string RFCEmisor = XMLDocumentUtil.isAttributeRequired(xComp, "rfc");
                    string nombreEmisoer = XMLDocumentUtil.isAttributeOptional(xComp, "nombre");

                    emisor = new EmpresaFiscal(new RFC(RFCEmisor));

                    emisor.setNombre(nombreEmisoer);
                }

                // Runs once, after the loop. On an empty list XEmisor[0] is null, so the call on
                // the cast element throws a NullReferenceException, which lands in the catch
                // below.
                deserializarEmisoresElemets(xEmisor, emisor);
            }
            catch (Exception  e)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Emisor | V32 | "+e.Message , TipoLog.LOG_INFO);
            }
            return emisor;
        }
        /// <summary>
        /// GetElementsByTagName searches all descendants in the CFD 3.2 namespace, not only direct
        /// children. DomicilioFiscal and ExpedidoEn are optional and skipped when absent.
        /// RegimenFiscal is required, and its absence throws only after both addresses have already
        /// been set on emisor.
        /// </summary>
        public void deserializarEmisoresElemets(XmlNodeList XEmisor, EmpresaFiscal emisor)
        {
            try
            {
                this._nodoDomicilioFiscal = ((XmlElement)XEmisor[0]).GetElementsByTagName("DomicilioFiscal", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);

                this._nodoExpedidoEn = ((XmlElement)XEmisor[0]).GetElementsByTagName("ExpedidoEn", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);

                this._nodoRegimenFiscal = ((XmlElement)XEmisor[0]).GetElementsByTagName("RegimenFiscal", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);

                if (this._nodoDomicilioFiscal.Count > 0)
                {
                    this.deserializarDomicilioFiscal(_nodoDomicilioFiscal, emisor);
                }

                if (this._nodoExpedidoEn.Count > 0)
                {
                    this.deserializarExpedidoEn(_nodoExpedidoEn, emisor);
                }

                if (!(_nodoRegimenFiscal.Count > 0))
                    throw new Exception("Nodo Régimen fiscal es requerido para la versión 3.2");

                this.deserializarRegimenFiscal(_nodoRegimenFiscal, emisor);


            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// ExpedidoEn goes through the shared Domicilio converter, whereas DomicilioFiscal below
        /// uses its own ConversorDomicilioFiscal.
        /// </summary>
        private void deserializarExpedidoEn( XmlNodeList nodoExpedidoEn,EmpresaFiscal emisor)
        {
            XMLDomicilioDeserializador conversorDomicilio = new XMLDomicilioDeserializador();

            Direccion direccion = conversorDomicilio.deserializador(nodoExpedidoEn);

            emisor.setExpedidoEn(direccion);
        }

        private void deserializarDomicilioFiscal(XmlNodeList nodoDomicilioFiscal, EmpresaFiscal emisor)
        {
            ConversorDomicilioFiscal conversorDomicilioFiscal = new ConversorDomicilioFiscal();

            Direccion direccion = conversorDomicilioFiscal.deserializador(nodoDomicilioFiscal);

            emisor.setDomicilioFiscal(direccion);
        }

        /// <summary>
        /// The regime converter returns a separate EmpresaFiscal; only its regime is copied onto
        /// emisor and the rest of that object is dropped.
        /// </summary>
        private void deserializarRegimenFiscal( XmlNodeList nodoRegimenFiscal, EmpresaFiscal emisor)
        {
            ConversorRegimen conversorRegimen = new ConversorRegimen();

            EmpresaFiscal regimenFiscal =  conversorRegimen.deserializadorRegimen(nodoRegimenFiscal);

            emisor.setRegimen(regimenFiscal.getRegimen());
         }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases whichever of the three lists the last parse stored; lists still null because
        /// parsing stopped early are skipped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {

                if (_nodoDomicilioFiscal != null)
                {
                    ((IDisposable)_nodoDomicilioFiscal).Dispose();

                }
                if (_nodoExpedidoEn != null)
                {
                    ((IDisposable)_nodoExpedidoEn).Dispose();
                }

                if (_nodoRegimenFiscal != null)
                {
                    ((IDisposable)_nodoRegimenFiscal).Dispose();
                }
            }
        }
    }
}
