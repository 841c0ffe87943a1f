/*
 * Turns the Receptor element of a version 3.0 comprobante into an EmpresaFiscal holding its RFC,
 * optional name and address. deserializador builds the company from the element's attributes, then
 * searches that element for Domicilio and hands the list to ConversorDomicilio, whose result
 * becomes the address. Any error is logged, and the method returns what it had built so far, which
 * may be null.
 */
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.ReceptorDeserializador
{
    /// <summary>
    /// Convertir el arbol de nodos en un comprobante en múltiples objetos 
    /// </summary>
    public class ConversorReceptor : IDisposable
    {
        /// <summary>
        /// Domicilio elements found under the first Receptor. They are kept only so that Dispose
        /// can release them.
        /// </summary>
        private System.Xml.XmlNodeList _nodoDomicilio=null;
        /// <summary>
        /// Deserializa el Nodo de Receptor
        /// </summary>
        /// <param name="XReceptor"></param>
        /// <returns></returns>
        public EmpresaFiscal deserializador(System.Xml.XmlNodeList XReceptor)
        {
            EmpresaFiscal receptor = null;
            try
            {
                // Each element replaces the previous company, so with several Receptor elements
                // the last one's RFC and name are kept, while the address below comes from the
                // first. An empty list leaves receptor null, and the address step then fails on
                // the missing element; that failure is logged.
                foreach (XmlElement item in XReceptor)
                {
                    var rfc = CFDI.src.Utils.XMLDocumentUtil.isAttributeRequired(item, "rfc");
                    var nombre = CFDI.src.Utils.XMLDocumentUtil.isAttributeOptional(item, "nombre");
                    receptor = new EmpresaFiscal(new RFC(rfc));
                    receptor.setNombre(nombre);
                }
                // If this step throws, the returned receptor keeps its RFC and name but has no
                // address set.
                deserializarReceptoresElemets(XReceptor, receptor);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError($@"Error en Deserializar Comprobantes  | Receptor | V30 | {ex.Message}", Common.src.Enum.TipoLog.LOG_INFO);
            }
            return receptor;
        }
        /// <summary>
        /// Buscar todos los nodos dentro de un receptor
        /// </summary>
        /// <param name="XReceptor"></param>
        /// <param name="receptor"></param>
        private void deserializarReceptoresElemets(XmlNodeList XReceptor, EmpresaFiscal receptor)
        {
            try
            {
                _nodoDomicilio = (XReceptor[0] as System.Xml.XmlElement).GetElementsByTagName("Domicilio", Constant.XmlConstants.NAME_SPACE_CFD_3_0);
                // GetElementsByTagName returns an empty list rather than null when no Domicilio
                // exists. ConversorDomicilio is therefore called in either case, and whatever it
                // returns for an empty list becomes the address.
                if(_nodoDomicilio != null)
                {
                    deserializarDomicilio(_nodoDomicilio, receptor);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void deserializarDomicilio(XmlNodeList nodoDomicilio, EmpresaFiscal receptor)
        {
            CFDI.src.IO.XMLDocument.V30.DomicilioDeserializador.ConversorDomicilio domicilio = new DomicilioDeserializador.ConversorDomicilio();
            var direccion = domicilio.deserializador(nodoDomicilio);
            receptor.setDireccion(direccion);
        }
        /// <summary>
        /// Dispose de memoria de la instancia
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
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
