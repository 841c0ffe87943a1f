/*
 * Turns the Receptor nodes of a version 4.0 document into an EmpresaFiscal for the recipient. Five
 * attributes are read as required, and ResidenciaFiscal and NumRegIdTrib as optional. The
 * residency pair is wrapped in a ResidenciaFiscal object, and DomicilioFiscalReceptor becomes the
 * postal code of a Direccion; both are attached to the entity. Exceptions are logged and
 * swallowed, so the result may be null.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;


namespace CFDI.src.IO.XMLDocument.V40.ReceptorMap
{
    public class DeserializadorReceptor40
    {
        public EmpresaFiscal deserializarReceptor(XmlNodeList XReceptor)
        {
            EmpresaFiscal entidadReceptor = null;

            try
            {
                // As with the issuer, each pass overwrites entidadReceptor, so the last node is
                // the one returned. A null list throws inside the try and yields null.
                foreach (XmlElement nodo in XReceptor)
                {
                    string rfc = "";
                    string nombre = "";
                    string residenciaFiscal = "";
                    string regimenFiscalReceptor = "";
                    string domicilioFiscalReceptor = "";
                    string registroIDTributario = "";
                    string usoCFDI = "";

                    Direccion direccionFiscal = null;
                    ResidenciaFiscal residenciaFisc = null;

                    // Nodo Receptor
                    rfc = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "Rfc");
                    nombre = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "Nombre");
                    usoCFDI = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "UsoCFDI");
                    domicilioFiscalReceptor = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "DomicilioFiscalReceptor");
                    regimenFiscalReceptor = Utils.XMLDocumentUtil.isAttributeRequired(nodo, "RegimenFiscalReceptor");
                    residenciaFiscal = Utils.XMLDocumentUtil.isAttributeOptional(nodo, "ResidenciaFiscal");
                    registroIDTributario = Utils.XMLDocumentUtil.isAttributeOptional(nodo, "NumRegIdTrib");
                    

                    // The residency object is built even when both optional attributes are absent,
                    // so every entity read here carries one.
                    residenciaFisc = new ResidenciaFiscal();
                    residenciaFisc.setNumeroRegistroID(registroIDTributario);
                    residenciaFisc.setResidenciaFiscal(residenciaFiscal);

                    direccionFiscal = new Direccion();
                    direccionFiscal.setCodigoPostal(domicilioFiscalReceptor);

                    // Constructores
                    // RFC
                    entidadReceptor = new EmpresaFiscal(new RFC(rfc));
                    entidadReceptor.setNombre(nombre);
                    entidadReceptor.setResidenciaFiscal(residenciaFisc);
                    // NumRegIdTrib is stored twice: inside the residency object above and directly
                    // on the entity.
                    entidadReceptor.setNumeroRegistroTributario(registroIDTributario);
                    entidadReceptor.setUsoCFDI(usoCFDI);
                    entidadReceptor.setDomicilioFiscal(direccionFiscal);
                    entidadReceptor.setRegimenFiscal(regimenFiscalReceptor);

                    // Unlike the other two deserializers, this debug line sits inside the loop, so
                    // it is written once per node and not at all for an empty list.
                    LoggerService.LogDebug("Deserializando el nodo Receptores de la versión 4.0", TipoLog.LOG_INFO);
                }

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Receptor  | V33 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidadReceptor;
        }
    }
}
