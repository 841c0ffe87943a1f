/*
 * Reads the Rfc, RegimenFiscal and optional Nombre attributes of each element in a version 3.3
 * issuer node list into an EmpresaFiscal, returning only the last element's result.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.EmisorMap
{
    public class DeserializadorEmisor
    {       

        public EmpresaFiscal deserializarEmisor(XmlNodeList XEmisor)
        {
            EmpresaFiscal entidadEmisor = null;
            // Any exception, including one from the attribute helpers, is caught and logged, so
            // the caller gets whatever entidadEmisor held at that point: null if the first element
            // failed.
            try {
                foreach (XmlElement item in XEmisor)
                {
                    var RFC = "";
                    var Nombre = "";
                    var Regimen = "";
                                                
                    RFC = item.isAttributeRequired("Rfc");
                    Regimen = item.isAttributeRequired("RegimenFiscal");
                    Nombre = item.isAttributeOptional("Nombre"); 
                        
                    entidadEmisor = new EmpresaFiscal(new RFC(RFC));
                    entidadEmisor.setNombre(Nombre);
                    entidadEmisor.setRegimen(Regimen);
                }
                // Logged once after the loop, and only when no element threw.
                LoggerService.LogDebug("Deserializando el nodo Emisores de la versión 3.3",TipoLog.LOG_INFO);
                
             }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Emisor  | V33 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadEmisor;
        }
    }
}
