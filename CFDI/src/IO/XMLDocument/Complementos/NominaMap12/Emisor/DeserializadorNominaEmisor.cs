/*
 * Maps the nomina12 Emisor element onto a Patron in two steps: nominaEmisor creates the Patron
 * from the Curp, RegistroPatronal and RfcPatronOrigen attributes, and deserializarElementosEmisor
 * then attaches an Entidad built by DeserializadorEmisorEntidad when any EntidadSNCF element
 * exists beneath the first Emisor node. Both steps log and swallow exceptions rather than
 * rethrowing.
 */
using System;
using System.Xml;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using CFDI.src.Utils;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Emisor.Entidades_SNCF;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Emisor
{
    public class DeserializadorNominaEmisor : IDisposable
    {
        /// <summary>
        /// Keeps the EntidadSNCF list from the latest deserializarElementosEmisor call so that
        /// Dispose can release it.
        /// </summary>
        private XmlNodeList _nodoEntidades = null;

        public Patron nominaEmisor(XmlNodeList xNominaEmisor)
        {
            Patron _patron = null; 
            try
            {

                string _curp = string.Empty;
                string _RegistroPatron = string.Empty;
                string _rfcOrigen = string.Empty;

                // Attributes are re-read for every element, so the last element's values are the
                // ones used; with no elements, the CURP and RFC wrappers receive string.Empty.
                foreach (XmlElement elem in xNominaEmisor)
                {
                    _curp = XMLDocumentUtil.isAttributeOptional(elem, "Curp");
                    _RegistroPatron = XMLDocumentUtil.isAttributeOptional(elem, "RegistroPatronal");
                    _rfcOrigen = XMLDocumentUtil.isAttributeOptional(elem, "RfcPatronOrigen");
                }

                _patron = new Patron();
                _patron.setCurp(new CURP(_curp));
                _patron.setRegistroPatronal(_RegistroPatron);
                _patron.setRfcPatronOrigen(new RFC(_rfcOrigen));

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | Emisor | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Null when reading the attributes or building the Patron threw.
            return _patron;
        }

       
        /// <summary>
        /// patron should be the object returned by nominaEmisor; if it is null and entities exist,
        /// the setEntidad call throws and is only logged.
        /// </summary>
        public void deserializarElementosEmisor(XmlNodeList XEmisor, Patron patron)
        {
            try
            {

                // Searched at any depth under the first node; if XEmisor is empty, the indexer
                // yields null and the exception lands in the catch.
                _nodoEntidades = ((XmlElement)XEmisor[0]).GetElementsByTagName("EntidadSNCF", "http://www.sat.gob.mx/nomina12");

                // EntidadSNCF is optional: with none found, setEntidad is not called.
                if (_nodoEntidades.Count > 0)
                {
                    DeserializadorEmisorEntidad entidades = new DeserializadorEmisorEntidad();
                    Entidad _entidades = entidades.nominaEmisorEntidades(_nodoEntidades);
                    patron.setEntidad(_entidades);
                }

            }

            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Elementos Nomina12 | EntidadSNCF | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_nodoEntidades != null)
                {
                    ((IDisposable)_nodoEntidades).Dispose();
                }    
            }
        }

    }
}
