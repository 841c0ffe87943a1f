using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src;


namespace CFDI.src.Complementos.IO.XMLDocument.V33.CFDIRelacionadosMap
{
    public class DeserializadorCFDIRelacionado
    {
        
        /// <summary>
        /// Reused across calls; it is cleared before each node, so a failed UUID parse returns
        /// null.
        /// </summary>
        private CFDIRelacionado _CFDIRelaciondo;

        public void nodoCFDIRelacionado(XmlNodeList nodoCFDIRelacionado, CFDIRelacionados cfdiRelacionados)
        {
          

            // Each node that reads is added; a node that fails to parse comes back null and is
            // skipped.
            foreach (XmlNode nodo in nodoCFDIRelacionado)
            {
                CFDIRelacionado cfdiRelacionado = deserializador(nodo);
                if (cfdiRelacionado != null)
                    cfdiRelacionados.addCFDIRelacionado(cfdiRelacionado);
            }

           
        }   

        public CFDIRelacionado deserializador(XmlNode XCFDIRelacionado)
        {
            try
            {
                _CFDIRelaciondo = null;
                string UUID = XMLDocumentUtil.isAttributeRequired(XCFDIRelacionado, "UUID");
                // Wrapping in UUID may throw on a bad value; that is logged below and not
                // rethrown.
                _CFDIRelaciondo = new CFDIRelacionado(new UUID(UUID));
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar CFDIRelacionados | CFDIRelacionado | V33 | " + e.Message, TipoLog.LOG_INFO);
            }
            return _CFDIRelaciondo;
        }
    }
}
