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
        /// Reused across calls: a failed UUID parse returns the previous related invoice, or null
        /// before the first success.
        /// </summary>
        private CFDIRelacionado _CFDIRelaciondo;

        public void nodoCFDIRelacionado(XmlNodeList nodoCFDIRelacionado, CFDIRelacionados cfdiRelacionados)
        {
          

            // Every node leads to an add, so a node that fails to parse adds a duplicate of an
            // earlier entry or a null.
            foreach (XmlNode nodo in nodoCFDIRelacionado)
            {
                CFDIRelacionado cfdiRelacionado = deserializador(nodo);
                cfdiRelacionados.addCFDIRelacionado(cfdiRelacionado);
            }

           
        }   

        public CFDIRelacionado deserializador(XmlNode XCFDIRelacionado)
        {
            try
            {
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
