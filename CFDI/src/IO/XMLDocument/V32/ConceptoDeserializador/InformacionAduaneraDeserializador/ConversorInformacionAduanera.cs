using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador.InformacionAduaneraDeserializador
{
    /// <summary>
    /// Es la clase de Informacion adunera para concepto, esta clase contiene metodos extras al subtotal.
    /// </summary>
    public class ConversorInformacionAduanera
    {
        /// <summary>
        /// Estos metodos convierten la la nodos de la informacion aduanera y la agrega a concepto mediante el foreach.
        /// </summary>
        /// <param name="NodoInformacionAduanera">Obtine el nodo de la informacion aduanera mediante la lista de Nodos</param>
        /// <param name="concepto">Mediante el Objeto concepto setea la informacion aduanera mediante el foreach</param>
        public  void nodeInformacionAduanera(XmlNodeList NodoInformacionAduanera, Concepto concepto) {

            // One customs entry is added per node, in document order; a failed node is
            // skipped.
            foreach (XmlNode nodo in NodoInformacionAduanera)
            {
                InformacionAduanera informacionAduanera = deserializador(nodo);
                if (informacionAduanera != null)
                    concepto.addInformacionAduanera(informacionAduanera);
            }

        }
        /// <summary>
        /// Este método se comporta exactamente igual que el concepto.
        /// </summary>
        /// <param name="xmlNodeInformacionAdunera">Obtiene el xmlNode de informacion aduanera para obteber la nformacion</param>
        /// <returns>Retorna el objeto informacion aduanera</returns>
        public InformacionAduanera deserializador(XmlNode xmlNodeInformacionAdunera)
        {
            // Remains null when numero or fecha is missing or unreadable, since both are read
            // before the constructor.
            InformacionAduanera informacionAduanera = null;
            try
            {
                string numero = XMLDocumentUtil.isAttributeRequired(xmlNodeInformacionAdunera, "numero");
                DateTime fecha = XMLDocumentUtil.isAttributeRequiredDateTime(xmlNodeInformacionAdunera, "fecha");
                string aduana = XMLDocumentUtil.isAttributeOptional(xmlNodeInformacionAdunera, "aduana");

                // Only numero goes to the constructor; fecha and aduana are set afterwards, and
                // aduana is optional.
                informacionAduanera = new InformacionAduanera(numero);
                informacionAduanera.setFecha(fecha);
                informacionAduanera.setAduana(aduana);

            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the loop above keeps going.
                Common.Loggin.LoggerService.LogError("Error en Deserializar Comprobantes  | Concepto | InformacionAduanera | V32 | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return informacionAduanera;
        }
    }
}
