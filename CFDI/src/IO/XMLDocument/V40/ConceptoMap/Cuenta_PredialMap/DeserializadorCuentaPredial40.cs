/*
 * Reads each CuentaPredial element's required Numero attribute, adds a CuentaPredial for it to the
 * concepto, and returns the last one built.
 */
using System;
using System.Xml;
using Common.Loggin;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.Cuenta_PredialMap;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.Cuenta_PredialMap
{
    public class DeserializadorCuentaPredial40
    {
        CuentaPredial _cuentaPredial;

        /// <summary>
        /// Metodo para extraer CuentaPredial
        /// </summary>
        /// <param name="XCuentaPredial"></param>
        /// <param name="concepto"></param>
        /// <returns></returns>
        public CuentaPredial deserializarCuentaPredial(XmlNodeList XCuentaPredial, Concepto concepto)
        {
            try
            {
                // Each element is added to the concepto as soon as it is built. If element three
                // of five throws, the first two stay added and the rest are skipped.
                foreach (XmlElement cuentaPredial in XCuentaPredial)
                {
                    string numero = XMLDocumentUtil.isAttributeRequired(cuentaPredial, "Numero");
                    _cuentaPredial = new CuentaPredial(numero);
                    concepto.addCuentaPredial(_cuentaPredial);
                    LoggerService.LogDebug("Error en Deserializar Conceptos | CuentaPredial | V40");
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Conceptos | CuentaPredial | V40 | " + e.Message);
            }
            // With an empty list on a fresh instance this is null. After an exception it is the
            // last CuentaPredial that was built successfully.
            return _cuentaPredial;
        }
    }
}
