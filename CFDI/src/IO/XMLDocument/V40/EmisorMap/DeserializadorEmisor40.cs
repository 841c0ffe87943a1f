/*
 * Builds one EmpresaFiscal for the issuer from the Emisor nodes of a version 4.0 document. Rfc,
 * Nombre and RegimenFiscal are read as required attributes and FacAtrAdquirente as optional.
 * Exceptions are logged and swallowed, so callers must handle a null result.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;


namespace CFDI.src.IO.XMLDocument.V40.EmisorMap
{
    public class DeserializadorEmisor40
    {
        /// <summary>
        /// Each pass replaces the previous object, so with several nodes the last one wins, and an
        /// empty list returns null. A null list, or a node that is not an XmlElement, throws inside
        /// the try; the catch logs it and returns whatever was built so far.
        /// </summary>
        public EmpresaFiscal deserializarEmisor(XmlNodeList XEmisor)
        {
            EmpresaFiscal entidadEmisor = null;
            try
            {
                foreach (XmlElement nodo in XEmisor)
                {
                    string rfc = "";
                    string nombre = "";
                    string regimenFiscal = "";
                    string FAA = "";

                    rfc = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "Rfc");
                    regimenFiscal = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "RegimenFiscal");
                    nombre = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "Nombre");
                    FAA = Utils.XMLDocumentUtil.isAttributeOptional(nodo, "FacAtrAdquirente");
                    

                    entidadEmisor = new EmpresaFiscal(new RFC(rfc));
                    entidadEmisor.setNombre(nombre);
                    entidadEmisor.setRegimen(regimenFiscal);
                    entidadEmisor.setFacAtrAdquirente(FAA);
                }

                LoggerService.LogDebug("Deserializando el nodo Emisores de la versión 4.0", TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Emisor  | V40 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidadEmisor;
        }
    }
}
