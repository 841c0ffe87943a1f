/*
 * Reads the MesIni, MesFin and Ejercicio attributes of each element into a new CFDI.Periodo and
 * keeps them as strings, with no range or order check on the months. Each element replaces the
 * previous result, so only the last element's period is returned, and an empty list gives null.
 * Any exception is logged and swallowed, and the method returns whatever period was assigned
 * before the failure, possibly with only some fields set.
 */
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using System;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Retencion.PeriodoMap
{
    public class DeserializadorPeriodo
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
                    ejercicio = XMLDocumentUtil.isAttributeOptional(NEmisorRetencion, "Ejercicio");

                    periodo = new CFDI.Periodo();

                    periodo.setMesIni(mesIni);
                    periodo.setMesFin(mesFin);
                    periodo.setEjercicio(ejercicio);
                }

                

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Periodo  | Retencion | " + error.Message, TipoLog.LOG_INFO);
            }
            return periodo;
        }
    }
}
