/*
 * Turns a SOAP reply string into a MetaStatus: the whole text is parsed, the first element named
 * ConsultaResult at any depth is located, and four of its direct children are copied by name into
 * the result, with the private helper doing each child lookup.
 */
using System.Linq;
using System.Xml.Linq;

namespace ConsultaEstatusCFDI.Impl.Utils
{
    /// <summary>
    /// Lee la respuesta SOAP del servicio de estatus (ConsultaResult) y arma el MetaStatus.
    /// </summary>
    public class DeserializarXML
    {
        public MetaStatus DeserializeData(string respuestaSoap)
        {
            XDocument doc = XDocument.Parse(respuestaSoap);
            XElement resultado = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "ConsultaResult");
            if (resultado == null)
            {
                throw new System.Xml.XmlException("La respuesta del SAT no trae ConsultaResult");
            }
            return new MetaStatus
            {
                CodigoStatus = valor(resultado, "CodigoEstatus"),
                Estado = valor(resultado, "Estado"),
                IsCancelable = valor(resultado, "EsCancelable"),
                EstatusCancelacion = valor(resultado, "EstatusCancelacion"),
            };
        }

        private static string valor(XElement padre, string nombre)
        {
            // Matching on LocalName ignores XML namespaces, and a missing child gives null instead
            // of an exception.
            return padre.Elements().FirstOrDefault(e => e.Name.LocalName == nombre)?.Value;
        }
    }
}
