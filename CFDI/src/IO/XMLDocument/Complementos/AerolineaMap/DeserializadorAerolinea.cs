/*
 * Reads the aerolineas complement from a list of XML elements into an Aerolinea object.
 * mapAerolinea reads the required Version and TUA attributes.
 * deserializarElementosLeyendasFiscales then finds OtrosCargos elements in the aerolineas
 * namespace and hands them to DeserializadorOTrosCargos, which fills in the same Aerolinea. Errors
 * at each step are logged, not rethrown.
 */
using CFDI.src.Complementos.Aerolineas;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.AerolineaMap
{
    public class DeserializadorAerolinea
    {
        public Aerolinea mapAerolinea(XmlNodeList xLeyendasFiscales)
        {
            Aerolinea aerolinea = null;

            try
            {
                // Each element replaces the Aerolinea, so with several elements the returned
                // object holds the last element's Version and TUA.
                foreach(XmlElement elements in xLeyendasFiscales)
                {
                    string version = "";
                    Double tua = 0;
                   
                    version = Utils.XMLDocumentUtil.isAttributeRequired(elements, "Version");
                    tua = Utils.XMLDocumentUtil.isAttributeRequiredDouble(elements, "TUA");

                    aerolinea = new Aerolinea();
                    aerolinea.Version = version;
                    aerolinea.TUA = tua;
                }

                // Runs after the loop so children attach to the final Aerolinea; if the list was
                // empty, aerolinea is still null here.
                deserializarElementosLeyendasFiscales(xLeyendasFiscales, aerolinea);

            }
            catch (Exception exception)
            {
                // Any failure, including one from the attribute helpers, leaves the method
                // returning whatever was built so far, which is null if no element finished.
                Common.Loggin.LoggerService.LogError("Error en Deserializar Complemento | Aerolineas | " + exception.Message);
            }

            return aerolinea;
        }

        public void deserializarElementosLeyendasFiscales(XmlNodeList xAerolinea, Aerolinea aerolinea)
        {
            try
            {
                if (xAerolinea == null)
                {
                    return;
                }

                // GetElementsByTagName matches descendants at any depth, and only under the first
                // element of the list; the result is stored in the instance field.
                _nodoOTrosCargos = ((XmlElement)xAerolinea[0]).GetElementsByTagName("OtrosCargos", "http://www.sat.gob.mx/aerolineas");

                if (_nodoOTrosCargos.Count > 0)
                {
                    DeserializadorOTrosCargos _mapOtrosCargos = new DeserializadorOTrosCargos();
                    _mapOtrosCargos.mapOtrosCargos(_nodoOTrosCargos, aerolinea);
                }

            }
            catch (Exception exception)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar elementos Otros cargos | " + exception.Message);
            }
        }

        #region Atributos
        private XmlNodeList _otrosCargos = null;
        private DeserializadorOTrosCargos _mapOtrosCargos = null;
        private XmlNodeList _nodoOTrosCargos = null;
        
        #endregion
    }
}
