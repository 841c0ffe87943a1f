using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V40.CFDIRelacionadosMap.CFDIRelacionadoMap
{
    /// <summary>
    /// Reads the UUID of each CFDIRelacionado node and adds the results to the given collection.
    /// </summary>
    public class DeserializadorCFDIRelacionado40
    {
        /// <summary>
        /// This field is shared across calls; it is cleared before each node, so a failed parse
        /// returns null.
        /// </summary>
        private CFDIRelacionado _CFDIRelaciondo = null;
        public void nodoCFDIRelacionado(XmlNodeList nodoCFDIRelacionado,CFDIRelacionados cfdiRelacionados)
        {
            foreach(XmlNode node in nodoCFDIRelacionado)
            {
                CFDIRelacionado _CFDIRelacionado = this.deserializador(node);
                // A node that could not be read comes back null and is skipped.
                if (_CFDIRelacionado != null)
                    cfdiRelacionados.addCFDIRelacionado(_CFDIRelacionado);
            }
        }
        /// <summary>
        /// Errors are logged and not rethrown; the field is cleared first, so a node that fails
        /// returns null.
        /// </summary>
        public CFDIRelacionado deserializador(XmlNode XCFDIRelacionado)
        {
            try
            {
                _CFDIRelaciondo = null;
                string comprobanteCFDIRelacionadoUUID = XMLDocumentUtil.isAttributeRequired(XCFDIRelacionado, "UUID");
                _CFDIRelaciondo = new CFDIRelacionado(new UUID(comprobanteCFDIRelacionadoUUID));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar CFDIRelacionados | CFDIRelacionado | V40 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return _CFDIRelaciondo;

        }
    }
}
