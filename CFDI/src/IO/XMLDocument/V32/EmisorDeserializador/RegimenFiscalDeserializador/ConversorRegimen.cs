/*
 * Reads the Regimen attribute of the first node in the list into a new EmpresaFiscal, and ignores
 * any later nodes. Any exception is logged and null is returned.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.EmisorDeserializador.RegimenFiscalDeserializador
{
    public class ConversorRegimen
    {

        public EmpresaFiscal deserializadorRegimen(XmlNodeList xRegimenFiscal)
        {
            EmpresaFiscal regimenFiscal = null;
            try
            {
                string regimen = XMLDocumentUtil.isAttributeRequired(xRegimenFiscal[0], "Regimen");
                regimenFiscal = new EmpresaFiscal(null);
                regimenFiscal.setRegimen(regimen);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Emisor | RegimenFiscal | V32 | " + Ex.Message, TipoLog.LOG_INFO);
            }
            // Null here means the read or the construction failed and was logged.
            return regimenFiscal;
        }
    }
}
