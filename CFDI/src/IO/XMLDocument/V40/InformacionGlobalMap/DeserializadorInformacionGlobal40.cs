/*
 * Reads the InformacionGlobal nodes of a version 4.0 document into an InformacionGlobal object
 * holding Periodicidad, Meses and Año, all read as required attributes and kept as strings. Errors
 * are logged and not rethrown, so the caller gets null or the last object built.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V40.InformacionGlobalMap
{
    public class DeserializadorInformacionGlobal40
    {
        public InformacionGlobal deserializarInformacionGlobal(XmlNodeList XInformacionGlobal)
        {
            InformacionGlobal informacionGlobal = null;

            try
            {

                // Every pass assigns a new object, so the last node in the list is the one
                // returned. An empty list skips the loop, still writes the debug line and returns
                // null.
                foreach (XmlElement nodo in XInformacionGlobal)
                {
                    string periodicidad = "";
                    string meses = "";
                    string año = "";

                    periodicidad = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "Periodicidad");
                    meses = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "Meses");
                    año = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "Año");

                    informacionGlobal = new InformacionGlobal();
                    informacionGlobal.setPeriodicidad(periodicidad);
                    informacionGlobal.setMeses(meses);
                    informacionGlobal.setAño(año);
                }

                LoggerService.LogDebug("Deserializando el nodo Informacion Global de la versión 4.0", TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Informacion Global | V40 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return informacionGlobal;
        }
    }
}
