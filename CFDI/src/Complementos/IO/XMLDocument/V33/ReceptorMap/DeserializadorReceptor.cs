/*
 * Maps each element of a version 3.3 receiver node list to an EmpresaFiscal with its Rfc, Nombre
 * and UsoCFDI, plus a ResidenciaFiscal built from the ResidenciaFiscal and NumRegIdTrib
 * attributes. Exceptions are logged, not rethrown, so the result can be null.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.ReceptorMap
{
    public class DeserializadorReceptor
    {
        public EmpresaFiscal deserializarReceptor(XmlNodeList XReceptor)
        {
            EmpresaFiscal entidadReceptor = null;
            
            try
            {
                // Each element replaces entidadReceptor, so with several nodes only the last is returned;
                // an empty list returns null.
                foreach (XmlElement item in XReceptor)
                {
                    var RFC = "";
                    var Nombre = "";

                    var Residencia = "";
                    var NumRegId = "";
                    var UsoCFDI = "";
                    ResidenciaFiscal residenciaFisc = null;

                    RFC = item.isAttributeRequired("Rfc");
                    Nombre = item.isAttributeOptional("Nombre");
                    Residencia = item.isAttributeOptional("ResidenciaFiscal");
                    NumRegId = item.isAttributeOptional("NumRegIdTrib");
                    UsoCFDI = item.isAttributeRequired("UsoCFDI");

                    // Built for every element, whatever the two optional attributes returned.
                    residenciaFisc = new ResidenciaFiscal();
                    residenciaFisc.setNumeroRegistroID(NumRegId);
                    residenciaFisc.setResidenciaFiscal(Residencia);

                    entidadReceptor = new EmpresaFiscal(new RFC(RFC));
                    entidadReceptor.setNombre(Nombre);
                    entidadReceptor.setResidenciaFiscal(residenciaFisc);
                    // NumRegIdTrib goes both into the ResidenciaFiscal above and directly onto the
                    // entity.
                    entidadReceptor.setNumeroRegistroTributario(NumRegId);
                    entidadReceptor.setUsoCFDI(UsoCFDI);
                    // Logged per element inside the loop, so an empty list writes no debug entry.
                    LoggerService.LogDebug("Deserializando el nodo Receptores de la versión 3.3", TipoLog.LOG_INFO);
                }                
            }
            catch (Exception ex)
            {
                // If a later element fails, the previously completed receptor is still returned.
                LoggerService.LogError("Error en Deserializar Receptor  | V33 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadReceptor;
        }
    }
}
