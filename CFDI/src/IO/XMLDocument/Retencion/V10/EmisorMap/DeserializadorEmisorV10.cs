/*
 * Builds the issuer EmpresaFiscal of a retention document from the RFCEmisor and NomDenRazSocE
 * attributes of each element in the list; no tax regime is read or set. A new object is made per
 * element, so the last one is returned and an empty list gives null. Exceptions are logged and
 * swallowed, returning whatever was assigned before the failure.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Retencion.V10.EmisorMap
{
    public class DeserializadorEmisorV10
    {
        public EmpresaFiscal deserializarEmisor(XmlNodeList XEmisor)
        {


            EmpresaFiscal empresaFiscal = null;
            try
            {
                foreach (XmlElement elementoEmisor in XEmisor)
                {
                    string RFC = "";
                    string nombreEmisor = "";

                    RFC = XMLDocumentUtil.isAttributeOptional(elementoEmisor, "RFCEmisor");
                    nombreEmisor = XMLDocumentUtil.isAttributeOptional(elementoEmisor, "NomDenRazSocE");

                    empresaFiscal = new EmpresaFiscal(new RFC(RFC));
                    empresaFiscal.setNombre(nombreEmisor);
                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Emisor  | Retencion V10 | " + error.Message, TipoLog.LOG_INFO);
            }




            return empresaFiscal;
        }
    }
}
