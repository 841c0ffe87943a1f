/*
 * Reads MesIni, MesFin and the year from the Ejerc attribute of each element into a new
 * CFDI.Periodo, storing them as unchecked strings. Only the last element's period survives, and an
 * empty list gives null. Any exception is logged and swallowed, and the method returns whatever
 * period was assigned before the failure.
 */
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using System;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Retencion.V10.PeriodoMap
{
    public class DeserializadorPeriodoV10
    {
        public CFDI.Periodo deserializarPrerido(XmlNodeList XEmisor)
        {
            CFDI.Periodo periodo = null;
            try
            {
                foreach (XmlElement NEmisorRetencion in XEmisor) {
                    string mesIni = "";
                    string mesFin = "";
                    string ejercicio = "";

                    mesIni = XMLDocumentUtil.isAttributeOptional(NEmisorRetencion, "MesIni");
                    mesFin = XMLDocumentUtil.isAttributeOptional(NEmisorRetencion, "MesFin");
                    ejercicio = XMLDocumentUtil.isAttributeOptional(NEmisorRetencion, "Ejerc");

                    // A new Periodo is created per element, so values from earlier elements are
                    // never merged into the result.
                    periodo = new CFDI.Periodo();

                    periodo.setMesIni(mesIni);
                    periodo.setMesFin(mesFin);
                    periodo.setEjercicio(ejercicio);
                }

                

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Periodo  | Retencion V10 | " + error.Message, TipoLog.LOG_INFO);
            }
            return periodo;
        }
    }
}
