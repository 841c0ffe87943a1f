/*
 * Reads OtrosCargos elements of the aerolineas complement into an OtrosCargos object set on a
 * given Aerolinea, then collects its Cargo children. mapOtrosCargos reads the required TotalCargos
 * attribute and attaches the object. deserializarElementosCargos then searches for Cargo elements
 * and passes them to DeserializadorCargo. Failures are logged, not rethrown.
 */
using CFDI.src.Complementos.Aerolineas;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.AerolineaMap
{
    public class DeserializadorOTrosCargos
    {
        /// <summary>
        /// Holds the Cargo nodes found by the most recent deserializarElementosCargos call.
        /// </summary>
        private XmlNodeList _nodoCargo;
        public void mapOtrosCargos(XmlNodeList xOtrosCargos, Aerolinea aerolinea)
        {
            try
            {
                OtrosCargos otrosCargos = null;

                foreach (XmlElement elements in xOtrosCargos)
                {
                    Double totalCargos = 0;
                    totalCargos = Utils.XMLDocumentUtil.isAttributeRequiredDouble(elements, "TotalCargos");

                    // A new object per element replaces aerolinea.OtrosCargos each time, so the
                    // last element's total is kept.
                    otrosCargos = new OtrosCargos();
                    otrosCargos.TotalOtrosCargos = totalCargos;
                    aerolinea.OtrosCargos = otrosCargos;                  
                }

                // Null only when the list had no elements, in which case the Cargo search is
                // skipped.
                if(otrosCargos != null)
                {
                    deserializarElementosCargos(xOtrosCargos, otrosCargos);
                }
            }
            catch (Exception exception)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar Complemento | Aerolineas | Aerolineas | " + exception.Message);
            }
        }

        public void deserializarElementosCargos(XmlNodeList xOtrosCargos, OtrosCargos otrosCargos)
        {
            try
            {
                if(xOtrosCargos == null)
                {
                    return;
                }

                // Cargo elements are taken at any depth from the first OtrosCargos element only,
                // and are added to the object built from the last element.
                _nodoCargo = ((XmlElement)xOtrosCargos[0]).GetElementsByTagName("Cargo", "http://www.sat.gob.mx/aerolineas");

                if (_nodoCargo.Count > 0)
                {
                    DeserializadorCargo _cargo = new DeserializadorCargo();
                    _cargo.nodoCargos(_nodoCargo, otrosCargos);
                }

            }
            catch (Exception exception)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar elementos Otros cargos | " + exception.Message);
            }

        }

    }
}
