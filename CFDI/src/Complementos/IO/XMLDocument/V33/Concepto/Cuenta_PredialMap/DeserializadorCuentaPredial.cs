/*
 * Builds a CuentaPredial from the Numero attribute of each element in the list and returns it. Any
 * read error is logged and swallowed.
 */
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Cuenta_PredialMap
{
    public class DeserializadorCuentaPredial
    {

        /// <summary>
        /// This field is never reset, so an empty list or a failing first node returns whatever an
        /// earlier call left here.
        /// </summary>
        private CuentaPredial _cuentaPredial;

        public CuentaPredial deserializarCuentaPredial(XmlNodeList XCuentaPredial)
        {
           
            try
            {
                // With several elements, each one replaces the last, so only the final Numero is
                // returned.
                foreach (XmlElement el in XCuentaPredial)
                {
                    string Numero = XMLDocumentUtil.isAttributeRequired(el, "Numero");
                    _cuentaPredial = new CuentaPredial(Numero);
                    LoggerService.LogDebug("Error en Deserializar Conceptos | CuentaPredial | V33", TipoLog.LOG_INFO);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Conceptos | CuentaPredial | V33 | " + e.Message, TipoLog.LOG_INFO);
            }
            return _cuentaPredial;
        }

    }
}
