/*
 * Builds an EmpresaFiscal for the issuer of a retention document from the RfcE, RegimenFiscalE and
 * NomDenRazSocE attributes of each element in the given list. Every element creates a new object,
 * so with several elements only the last one is returned. An empty list returns null. When a read
 * or setter fails, the method returns whatever was assigned before the failure, possibly null.
 */
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Retencion.EmisorMap
{
    public class DeserializadorEmisor
    {


        /// <summary>
        /// permite deserializar un emisor.
        /// 
        /// </summary>
        /// <param name="XEmisor"> Un nodo XMLNodeList que corresponde a la descripcion del emisor.</param>
        /// <returns>Un EmpresaFiscal con el Emisor del XML</returns>
        public EmpresaFiscal deserializarEmisor(XmlNodeList XEmisor)
        {

            EmpresaFiscal empresaFiscal = null;
            try
            {
                foreach (XmlElement elementoEmisor in XEmisor)
                {
                    string RFC = "";
                    string regimenFiscal = "";
                    string nombreEmisor = "";

                    RFC = XMLDocumentUtil.isAttributeOptional(elementoEmisor, "RfcE");
                    regimenFiscal = XMLDocumentUtil.isAttributeOptional(elementoEmisor, "RegimenFiscalE");
                    nombreEmisor = XMLDocumentUtil.isAttributeOptional(elementoEmisor, "NomDenRazSocE");

                    empresaFiscal = new EmpresaFiscal(new RFC(RFC));
                    empresaFiscal.setNombre(nombreEmisor);
                    empresaFiscal.setRegimen(regimenFiscal);
                }
            }
            catch(Exception error)
            {
                // The error is logged at TipoLog.LOG_INFO level and not rethrown, so the caller
                // only sees a null or partly built result.
                LoggerService.LogError("Error en Deserializar Emisor  | Retencion V20 | "+error.Message, TipoLog.LOG_INFO);
            }




            return empresaFiscal;
        }
    }
}
