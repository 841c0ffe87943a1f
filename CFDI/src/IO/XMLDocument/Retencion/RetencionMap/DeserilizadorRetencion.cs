/*
 * Fills the Retencion object it is given with the header attributes read from each XmlElement in
 * the node list (version, seal, certificate, dates, place, key, description and folio), then
 * returns that same object. Failures are not thrown to the caller but logged, so callers always
 * get the object back.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using API.CFDI;
using API.CFDI.src.Retenciones;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Retencion.RetencionMap
{
    public class DeserilizadorRetencion
    {
        public API.CFDI.src.Retenciones.Retencion DRetencion(XmlNodeList XComprobante, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                // Every element writes into the same instance, so with several elements the last
                // one's values are the ones kept.
                foreach (XmlElement NodoCom in XComprobante)
                {

                    string version = NodoCom.isAttributeOptional("Version");
                    string sello = NodoCom.isAttributeOptional("Sello");
                    string noCertificado = NodoCom.isAttributeOptional("NoCertificado");
                    string certificado = NodoCom.isAttributeOptional("Certificado");
                    String fecha = NodoCom.isAttributeOptional("FechaExp");
                    string lugarexpedicion = NodoCom.isAttributeOptional("LugarExpRetenc");
                    string cveRetenc = NodoCom.isAttributeOptional("CveRetenc");
                    string descripretenc = NodoCom.isAttributeOptional("DescRetenc");
                    string folioInt = NodoCom.isAttributeOptional("FolioInt");

                    retencion.setversion(version);
                    retencion.setFolioInt(folioInt);
                    // An unparseable date throws here and is swallowed, so setFecha is skipped
                    // while the later setters still run.
                    try
                    {
                        retencion.setFecha(Convert.ToDateTime(fecha));
                    }
                    catch (Exception)
                    {
                    }
                    retencion.setSello(sello);
                    retencion.setNumeroCertificado(noCertificado);
                    retencion.setCertificado(certificado);
                    retencion.setDescRetenc(descripretenc);
                    retencion.setCveRetenc(cveRetenc);

                    retencion.setLugarExpRetenc(lugarexpedicion);
                }




            }
            catch (Exception e)
            {
                // Setters that ran before the failure keep their values, so the returned object
                // may be partly filled.
                LoggerService.LogError("Error en Deserializar Retencion  | V20 | " + e.Message, TipoLog.LOG_INFO);
            }

            return retencion;
        }
    }
}
