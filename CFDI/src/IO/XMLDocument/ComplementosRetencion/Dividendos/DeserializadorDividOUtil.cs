/*
 * Turns XML nodes into DividOUtil objects and hands them to a Dividendos object. nodeDividOUtil
 * runs deserializar on each node of the list in order and passes each result to setDividOUtil.
 * deserializar reads the attributes through the optional-attribute helpers in XMLDocumentUtil and
 * copies them onto a new DividOUtil. Any exception raised there is logged and swallowed.
 */
using CFDI.src.Complementos.Dividendos;
using CFDI.src.Utils;
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.Dividendos
{
    public class DeserializadorDividOUtil
    {
        public void nodeDividOUtil(XmlNodeList nodeDividOUtil, CFDI.src.Complementos.Dividendos.Dividendos dividendos)
        {
            // A null result from deserializar is passed to setDividOUtil as it is, and an empty
            // node list leads to no call at all.
            foreach (XmlNode xDividendos in nodeDividOUtil)
            {
                DividOUtil divid = deserializar(xDividendos);
                dividendos.setDividOUtil(divid);
            }
        }

        public DividOUtil deserializar(XmlNode xDividendos)
        {
            DividOUtil divid = null;

            // All eight attributes are read before the object is created, so a failure while
            // reading leaves divid null and the caller receives null rather than a partly filled
            // object.
            try
            {

                String cveTip = XMLDocumentUtil.isAttributeOptional(xDividendos, "CveTipDivOUtil");
                double montISRAcred = XMLDocumentUtil.isAttributeOptionalDouble(xDividendos, "MontISRAcredRetMexico");
                double montISRDiv = XMLDocumentUtil.isAttributeOptionalDouble(xDividendos, "MontISRAcredRetExtranjero");
                double montRet = XMLDocumentUtil.isAttributeOptionalDouble(xDividendos, "MontRetExtDivExt");
                String tipoSoc = XMLDocumentUtil.isAttributeOptional(xDividendos, "TipoSocDistrDiv");
                double montISR = XMLDocumentUtil.isAttributeOptionalDouble(xDividendos, "MontISRAcredNal");
                double montDiv = XMLDocumentUtil.isAttributeOptionalDouble(xDividendos, "MontDivAcumNal");
                double montDivAcum = XMLDocumentUtil.isAttributeOptionalDouble(xDividendos, "MontDivAcumExt");
                divid = new DividOUtil();
                divid.setCveTipDivOUtil(cveTip);
                divid.setMontISRAcredRetExtranjero(montISRDiv);
                divid.setMontISRAcredRetMexico(montISRAcred);
                divid.setMontRetExtDivExt(montRet);
                divid.setTipoSocDistrDiv(tipoSoc);
                divid.setMontDivAcumNal(montDiv);
                divid.setMontISRAcredNal(montISR);
                divid.setMontDivAcumExt(montDivAcum);


            }
            catch (Exception dx)
            {
                LoggerService.LogError("Error en Deserializar Complemento Dividendos | DividOUtil | " + dx.Message, TipoLog.LOG_INFO);
            }
            return divid;
        }
    }
}
