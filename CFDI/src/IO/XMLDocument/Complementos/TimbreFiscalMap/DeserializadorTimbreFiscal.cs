/*
 * Turns stamp XML elements into a TimbreFiscal object by reading their attributes through
 * XMLDocumentUtil. The version attribute picks the attribute names: "1.1" uses capitalised names
 * and also reads RfcProvCertif and Leyenda, while any other version uses the lower-case seal and
 * certificate names. Any exception is caught and logged, and the method then returns whatever it
 * had built before the failure.
 */
using CFDI.src.Complementos.TimbreFiscal;
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Complementos.TimbreFiscalMap
{
    public class DeserializadorTimbreFiscal
    {
        public TimbreFiscal mapTimbreFiscal(XmlNodeList xTimbreFiscal)
        {
            // Stays null when the list is empty, so callers must handle a null result.
            TimbreFiscal oTimbreFiscal = null;
            try
            {
                // Every element replaces oTimbreFiscal with a new object, so only the last element
                // is returned.
                foreach (XmlElement item in xTimbreFiscal)
                {
                    String sVersion = "",
                        txtUUID = "",
                        sRFCProvCertif = "",
                        sLeyenda = "",
                        sSelloCFD = "",
                        sNumeroCertificado = "",
                        sSelloSAT = "";

                    DateTime dFechaTimbrado = DateTime.MinValue;

                    // The lower-case "version" is checked first, and "Version" is needed only when
                    // that is empty.
                    sVersion = XMLDocumentUtil.isAttributeOptional(item, "version");
                    if (String.IsNullOrEmpty(sVersion))
                    {
                        sVersion = XMLDocumentUtil.isAttributeRequired(item, "Version");
                    }
                    txtUUID = XMLDocumentUtil.isAttributeRequired(item, "UUID");
                    dFechaTimbrado = XMLDocumentUtil.isAttributeRequiredDateTime(item, "FechaTimbrado");

                    // This is an exact string match: "1.10" or " 1.1" take the else branch and its
                    // lower-case attribute names.
                    if (sVersion == "1.1")
                    {
                        sRFCProvCertif = XMLDocumentUtil.isAttributeRequired(item, "RfcProvCertif");
                        sLeyenda = XMLDocumentUtil.isAttributeOptional(item, "Leyenda");
                        sSelloCFD = XMLDocumentUtil.isAttributeRequired(item, "SelloCFD");
                        sNumeroCertificado = XMLDocumentUtil.isAttributeRequired(item, "NoCertificadoSAT");
                        sSelloSAT = XMLDocumentUtil.isAttributeRequired(item, "SelloSAT");
                    }
                    else
                    {
                        dFechaTimbrado = XMLDocumentUtil.isAttributeRequiredDateTime(item, "FechaTimbrado");
                        sSelloCFD = XMLDocumentUtil.isAttributeRequired(item, "selloCFD");
                        sNumeroCertificado = XMLDocumentUtil.isAttributeRequired(item, "noCertificadoSAT");
                        sSelloSAT = XMLDocumentUtil.isAttributeRequired(item, "selloSAT");
                    }

                    UUID oUUID = new UUID(txtUUID);

                    oTimbreFiscal = new TimbreFiscal();
                    oTimbreFiscal.setVersion(sVersion);
                    oTimbreFiscal.setUUID(oUUID);
                    oTimbreFiscal.setFechaTimbrado(dFechaTimbrado);
                    oTimbreFiscal.setSelloCFD(sSelloCFD);
                    oTimbreFiscal.setNumeroCertificadoSAT(sNumeroCertificado);
                    oTimbreFiscal.setSelloSAT(sSelloSAT);

                    // For other versions the RFC and Leyenda are never set on the result.
                    if (sVersion == "1.1")
                    {
                        RFC oRFC = new RFC(sRFCProvCertif);
                        oTimbreFiscal.setRFCProovedorCerficador(oRFC);
                        oTimbreFiscal.setLeyenda(sLeyenda);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with TipoLog.LOG_INFO, and the partly built or null object
                // is still returned below.
                LoggerService.LogError("Error en Deserializar Complemento | TimbreFiscal | " + ex.Message, TipoLog.LOG_INFO);
            }
            return oTimbreFiscal;
        }
    }
}
