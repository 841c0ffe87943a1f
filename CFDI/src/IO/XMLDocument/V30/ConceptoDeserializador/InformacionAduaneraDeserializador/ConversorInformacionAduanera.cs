/*
 * Turns customs-information XML nodes into InformacionAduanera objects attached to a Concepto.
 * nodeInformacionAduanera calls deserializador once per node, which reads numero and fecha as
 * required and aduana as optional, logging a failure and returning null so the loop skips that
 * node.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.ConceptoDeserializador.InformacionAduaneraDeserializador
{
    public class ConversorInformacionAduanera
    {
        /// <summary>
        /// Nodes are added in document order; a node that fails to parse is not added.
        /// </summary>
        public void nodeInformacionAduanera(XmlNodeList NodoInformacionAduanera, Concepto concepto)
        {

            foreach (XmlNode nodo in NodoInformacionAduanera)
            {
                // The list can include entries nested inside a Parte, since the calling reader
                // gathers matching descendants at any depth.
                InformacionAduanera informacionAduanera = deserializador(nodo);
                if (informacionAduanera != null)
                    concepto.addInformacionAduanera(informacionAduanera);
            }
        }

        public InformacionAduanera deserializador(XmlNode xmlNodeInformacionAdunera)
        {
            InformacionAduanera informacionAduanera = null;
            try
            {
                string numero = XMLDocumentUtil.isAttributeRequired(xmlNodeInformacionAdunera, "numero");
                // A missing or unparsable fecha aborts the node just like a missing numero, since
                // both are required.
                DateTime fecha = XMLDocumentUtil.isAttributeRequiredDateTime(xmlNodeInformacionAdunera, "fecha");
           
                // Read after both required values, so a missing aduana never aborts the node.
                string aduana = XMLDocumentUtil.isAttributeOptional(xmlNodeInformacionAdunera, "aduana");

                // Built only after all reads succeed, so a failing node leaves no partial entry.
                informacionAduanera = new InformacionAduanera(numero);
                informacionAduanera.setFecha(fecha);
                informacionAduanera.setAduana(aduana);

               

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Concepto | InformacionAduanera | V30 | " + ex.Message, TipoLog.LOG_INFO);

            }
            return informacionAduanera;
         }
    }
}
