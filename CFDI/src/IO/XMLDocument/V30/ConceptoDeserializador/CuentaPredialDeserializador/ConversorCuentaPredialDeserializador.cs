/*
 * Reads the numero attribute of the first node in the list into a new CuentaPredial. Any exception
 * is logged and swallowed, so a null return is the caller's only sign of failure.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.ConceptoDeserializador.CuentaPredialDeserializador
{
    public class ConversorCuentaPredialDeserializador
    {
        public  CuentaPredial deserializadorr(XmlNodeList XComprobante)
        {
            CuentaPredial cuentaPredial = null;
            try
            {
                // Only index 0 is read; any further nodes are ignored.
                string CuentaP = XMLDocumentUtil.isAttributeRequired(XComprobante[0], "numero");

                cuentaPredial = new CuentaPredial(CuentaP);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Concepto | CuentaPredial | V30 | " + ex.Message, TipoLog.LOG_INFO);

            }
            return cuentaPredial;
        }
    }
}
