/*
 * Reads the Regimen attribute of the first node into a new EmpresaFiscal. A failure is logged and
 * swallowed, leaving a null return.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.EmisorDeserializador.RegimenFiscalDeserializador
{
    public class ConversorRegimen
    {
        public EmpresaFiscal deserializadorRegimen(XmlNodeList xRegimenFiscal)
        {
            EmpresaFiscal empresaFiscal = null;
            try
            {
                string regimenFiscal = XMLDocumentUtil.isAttributeRequired(xRegimenFiscal[0], "Regimen");

                // The EmpresaFiscal is built with null and only the regimen is filled in; its
                // other fields stay as the constructor leaves them.
                empresaFiscal = new EmpresaFiscal(null);
                
                empresaFiscal.setRegimen(regimenFiscal);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Emisor | RegimenFiscal | V30 | " + ex.Message, TipoLog.LOG_INFO);

            }
            return empresaFiscal;
        }
    }
}
