/*
 * Copies the header attributes of a retention document onto a Retencion supplied by the caller and
 * returns that same object. The attributes are version, folio, issue date, seal, certificate
 * number and certificate, retention key and description, and place of issue. Each element of the
 * list overwrites the values set by the previous one. An exception from a read or setter is logged
 * and ends the loop, leaving the fields set up to that point.
 */
using API.CFDI.src.Retenciones;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Retencion.V10.RetencionMap
{
    public class DeserilizadorRetencionV10
    {

        public API.CFDI.src.Retenciones.Retencion DRetencion(XmlNodeList XComprobante, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {


                foreach (XmlElement XComp in XComprobante)
                {
                    string version = null;
                    string folioInt = null;
                    string fechaExp = null;

                    string Sello = null;
                    string numeroCertificado = null;
                    string Certificado = null;

                    string CveRetenc = null;
                    string DescRetenc = null;

                    string lugarExp = null;

                    version = XMLDocumentUtil.isAttributeOptional(XComp, "Version");

                    Sello = XMLDocumentUtil.isAttributeOptional(XComp, "Sello");
                    numeroCertificado = XMLDocumentUtil.isAttributeOptional(XComp, "NumCert");
                    Certificado = XMLDocumentUtil.isAttributeOptional(XComp, "Cert");
                    fechaExp = XMLDocumentUtil.isAttributeOptional(XComp, "FechaExp");

                    lugarExp = XMLDocumentUtil.isAttributeOptional(XComp, "LugarExp");

                    CveRetenc = XMLDocumentUtil.isAttributeOptional(XComp, "CveRetenc");
                    DescRetenc = XMLDocumentUtil.isAttributeOptional(XComp, "DescRetenc");

                    folioInt = XMLDocumentUtil.isAttributeOptional(XComp, "FolioInt");

                    retencion.setversion(version);
                    retencion.setFolioInt(folioInt);
                    // The date is parsed in its own try so a bad FechaExp does not stop the
                    // setters that follow. Convert.ToDateTime uses the current culture and turns a
                    // null string into DateTime.MinValue. Text it cannot parse throws
                    // FormatException, which is swallowed and leaves the date unset.
                    try
                    {
                        retencion.setFecha(Convert.ToDateTime(fechaExp));
                    }
                    catch (Exception)
                    {
                    }
                    retencion.setSello(Sello);
                    retencion.setNumeroCertificado(numeroCertificado);
                    retencion.setCertificado(Certificado);
                    retencion.setDescRetenc(DescRetenc);
                    retencion.setCveRetenc(CveRetenc);
                    retencion.setLugarExpRetenc(lugarExp);
                }

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Retencion  | V10 | "+error.Message, TipoLog.LOG_INFO);
            }


            return retencion;
        }



    }
}
