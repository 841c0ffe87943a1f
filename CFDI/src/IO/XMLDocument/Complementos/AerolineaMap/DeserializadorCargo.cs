/*
 * Turns Cargo XML nodes into Cargo objects, each with a required CodigoCargo and Importe, and adds
 * them to an OtrosCargos.
 */
using CFDI.src.Complementos.Aerolineas;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.AerolineaMap
{
    public class DeserializadorCargo
    {
        public void nodoCargos(XmlNodeList nodoCargos, OtrosCargos otros)
        {
            foreach (XmlNode child in nodoCargos)
            {
                // deserializar returns null when reading a node fails, and that null is still
                // added.
                Cargo cargo = deserializar(child);
                // This loop has no try block, so an exception from addOtrosCargos reaches the
                // caller.
                otros.addOtrosCargos(cargo);
            }
        }

        public Cargo deserializar(XmlNode xmlNodoCargo)
        {
            Cargo cargo = null;

            try
            {
                string codigo = "";
                Double importe = 0;

                codigo = Utils.XMLDocumentUtil.isAttributeRequired(xmlNodoCargo, "CodigoCargo");
                importe = Utils.XMLDocumentUtil.isAttributeRequiredDouble(xmlNodoCargo, "Importe");

                cargo = new Cargo();
                cargo.Codigo = codigo;
                cargo.Importe = importe;

            }
            catch (Exception exception)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar Complemento | Aerolinea | OtrosCargos | Cargos | " + exception.Message);
            }

            return cargo;
        }
    }
}
