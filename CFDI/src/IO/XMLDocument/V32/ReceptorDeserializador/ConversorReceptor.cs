/*
 * Builds an EmpresaFiscal for the CFDI 3.2 recipient from the Receptor node list. It reads rfc and
 * nombre, then reads the address under the first Receptor element through the shared Domicilio
 * converter. Failures are logged and swallowed, so the caller may get null or a recipient without
 * an address.
 */
using CFDI.src.Utils;
using XMLDomicilioDeserializador = CFDI.src.IO.XMLDocument.V32.DomicilioDeserializador.ConversorDomicilio;

using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ReceptorDeserializador
{
    public class ConversorReceptor: IDisposable
    {
        #region NODOS

        private XmlNodeList _nodoDomicilio = null;


        #endregion
        /// <summary>
        /// With several Receptor elements each one replaces the previous, so the last one's
        /// attributes are kept. An empty list gives null, and the later XReceptor[0] access then
        /// throws into the catch, which logs it.
        /// </summary>
        public EmpresaFiscal deserializador(XmlNodeList XReceptor)
        {
            EmpresaFiscal receptor = null;
            try
            {
                foreach (XmlElement xReceptor in XReceptor)
                {

                    string RFCreceptor = XMLDocumentUtil.isAttributeRequired(xReceptor, "rfc");
                    string nombreReceptor = XMLDocumentUtil.isAttributeOptional(xReceptor, "nombre");

                    receptor = new EmpresaFiscal(new RFC(RFCreceptor));

                    receptor.setNombre(nombreReceptor);


                }

                deserializarReceptoresElemets(XReceptor, receptor);
            }
            catch (Exception  e)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Receptor | V32 | "+e.Message , TipoLog.LOG_INFO);
            }
            return receptor;
        }
        private void deserializarReceptoresElemets(XmlNodeList XReceptor, EmpresaFiscal receptor)
        {
            try
            {
                // Collects every descendant named Domicilio in the CFD 3.2 namespace, not only
                // direct children, and passes the whole list on.
                _nodoDomicilio = ((XmlElement)XReceptor[0]).GetElementsByTagName("Domicilio", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);

               

                if (_nodoDomicilio != null)
                {
                    deserializarDomicilio(_nodoDomicilio , receptor);

                }
            }
            catch (Exception )
            {
                throw;
            }

        }


        /// <summary>
        /// Unlike the issuer, the recipient stores its address through setDireccion rather than
        /// through a fiscal-address setter.
        /// </summary>
        private void deserializarDomicilio(XmlNodeList nodoDomicilio , EmpresaFiscal receptor)
        {
            XMLDomicilioDeserializador conversorDomicilio = new XMLDomicilioDeserializador();

            Direccion direccion = conversorDomicilio.deserializador(nodoDomicilio);
            receptor.setDireccion(direccion);

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the Domicilio list from the last parse if one was stored.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoDomicilio != null)
                {

                    ((IDisposable)_nodoDomicilio).Dispose();
                }

            }
        }
    }
}
