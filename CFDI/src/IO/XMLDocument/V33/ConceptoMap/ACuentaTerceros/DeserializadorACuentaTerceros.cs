/*
 * Builds an ACuentaTercerosCFDI object from the third-party account attributes in a concept's XML.
 * The one method reads four required attributes from each given element and keeps the values of
 * the last element. Only after that does it create and fill the result, and any exception is
 * logged, not rethrown.
 */
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V33.ConceptoMap.ACuentaTerceros
{
    public class DeserializadorACuentaTerceros
    {
        XmlNodeList _nodoPorCuentadeTerceros = null;
        ACuentaTercerosCFDI _porCuentadeTerceros = null;

        /// <summary>
        /// The result is kept in a field, so a call that throws returns whatever that field held
        /// before. With an empty list the loop is skipped, and an object holding four empty strings
        /// is returned.
        /// </summary>
        public ACuentaTercerosCFDI deserializar(XmlNodeList XInformacionAduanera)
        {
            try
            {
                string porCuentadederTerceroDomicilioFiscal = "";
                string porCuentadeterceroNombre = "";
                string porCuentadreterceroRFC = "";
                string porCuentadeCerosRFiscal = "";
                // Each node is cast to XmlElement, so a non-element node throws and ends in the
                // catch.
                foreach (XmlElement element in XInformacionAduanera)
                {
                    porCuentadreterceroRFC = XMLDocumentUtil.isAttributeRequired(element, "RfcACuentaTerceros");
                    porCuentadeterceroNombre = XMLDocumentUtil.isAttributeRequired(element, "NombreACuentaTerceros");
                    porCuentadeCerosRFiscal = XMLDocumentUtil.isAttributeRequired(element, "RegimenFiscalACuentaTerceros");
                    porCuentadederTerceroDomicilioFiscal = XMLDocumentUtil.isAttributeRequired(element, "DomicilioFiscalACuentaTerceros");

                }
                _porCuentadeTerceros = new ACuentaTercerosCFDI();
                _porCuentadeTerceros.setRfcACuentaTerceros(porCuentadreterceroRFC);
                _porCuentadeTerceros.setNombreACuentaTerceros(porCuentadeterceroNombre);
                _porCuentadeTerceros.setRegimenFiscalACuentaTerceros(porCuentadeCerosRFiscal);
                _porCuentadeTerceros.setDomicilioFiscalACuentaTerceros(porCuentadederTerceroDomicilioFiscal);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Conceptos | PorCuentadeTerceros | V40 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return _porCuentadeTerceros;
        }

       

        
    }
}
