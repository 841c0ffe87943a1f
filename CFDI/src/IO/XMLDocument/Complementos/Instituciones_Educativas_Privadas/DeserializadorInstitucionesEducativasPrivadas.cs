/*
 * Reads the private-school complement. It takes the first node of the given list, walks that
 * node's child elements, and for each one reads six optional attributes into a new
 * InstitucionesEducativasPrivadas. The object is rebuilt for every child, so the one returned
 * carries the last child's values.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;
using CFDI.src.Complementos.InstitucionesEducativasPrivadas;

namespace CFDI.src.IO.XMLDocument.Complementos.Instituciones_Educativas_Privadas
{
    public class DeserializadorInstitucionesEducativasPrivadas
    {
        public InstitucionesEducativasPrivadas mapInstitucionesEducativasPrivadas(XmlNodeList xInstitucionesEducativasPrivadas, Concepto concepto)
        {
            InstitucionesEducativasPrivadas ie = null;

            try
            {
                //Declaramos el nodo
                XmlNode nodo = xInstitucionesEducativasPrivadas[0];
                // Only the first node of the list is read, and any further nodes are ignored. On
                // an empty list the indexer yields null and the foreach throws. The exception is
                // caught and logged, so the method returns null.
                foreach (XmlElement child in nodo)
                {
                    string version = "";
                    string nombreAlumno = "";
                    string CURP = "";
                    string nivelEducativo = "";
                    string autRVOE = "";
                    string rfcPago = "";

                    version = XMLDocumentUtil.isAttributeOptional(child, "version");
                    nombreAlumno = XMLDocumentUtil.isAttributeOptional(child, "nombreAlumno");
                    CURP = XMLDocumentUtil.isAttributeOptional(child, "CURP");
                    nivelEducativo = XMLDocumentUtil.isAttributeOptional(child, "nivelEducativo");
                    autRVOE = XMLDocumentUtil.isAttributeOptional(child, "autRVOE");
                    rfcPago = XMLDocumentUtil.isAttributeOptional(child, "rfcPago");

                    // For a node with two child elements, the first object is built and then
                    // replaced, so only the second child's values are returned.
                    ie = new InstitucionesEducativasPrivadas();
                    ie.Version = version;
                    ie.NivelEducativo = nivelEducativo;
                    ie.CURP = CURP;
                    ie.NombreAlumno = nombreAlumno;
                    ie.AutRVOE = autRVOE;
                    ie.RfcPago = rfcPago;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Instituciones Educativas Privadas | " + e.Message, TipoLog.LOG_INFO);
            }

            return ie;
        }
    }
}
