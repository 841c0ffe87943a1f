/*
 * Turns the recipient node of a retention document into an EmpresaFiscal, choosing between a
 * foreign and a domestic description. deserializarReceptor looks only at the first node of the
 * list and searches its descendants in the version-2 retention namespace for Extranjero and
 * Nacional elements. It then calls the matching private helper for each kind found, foreign first,
 * so when both kinds exist the domestic result is the one returned. Each helper queries the node
 * again and writes the result into the shared _extranjero or _nacional field. Errors are logged
 * instead of thrown, which leaves null when nothing could be built.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Retencion.ReceptorMap
{
    public class DeserializadorReceptor
    {

        /// <summary>
        /// Passed with every local name to GetElementsByTagName, so only child elements in this
        /// namespace match; an element with the same local name in another namespace is ignored.
        /// </summary>
        public static String NAME_SPACE_RETENCION_2_0 = "http://www.sat.gob.mx/esquemas/retencionpago/2";

        /// <summary>
        /// Hold the latest Extranjero and Nacional query results; both deserializarReceptor and the
        /// helpers overwrite them, so their contents reflect only the most recent lookup.
        /// </summary>
        private XmlNodeList _nacional;
        private XmlNodeList _extranjero;

        public EmpresaFiscal deserializarReceptor(XmlNodeList XReceptor)
        {

            EmpresaFiscal empresaFiscal = null;


            // An empty list makes XReceptor[0] null, so the GetAttribute call throws
            // NullReferenceException; a first node that is not an element throws
            // InvalidCastException. The catch logs either case and the method returns null.
            try
            {
                string nacionalidadR = "";
                nacionalidadR = ((XmlElement)XReceptor[0]).
                    GetAttribute("NacionalidadR", NAME_SPACE_RETENCION_2_0);

                // The namespace-aware GetElementsByTagName searches all descendants, not only
                // direct children, so nested Extranjero or Nacional elements are found as well.
                _extranjero = ((XmlElement)XReceptor[0]).GetElementsByTagName("Extranjero", NAME_SPACE_RETENCION_2_0);
                _nacional = ((XmlElement)XReceptor[0]).GetElementsByTagName("Nacional", NAME_SPACE_RETENCION_2_0);

                if (_extranjero.Count > 0)
                {
                    // empresaFiscal is still null at this point, so this helper returns null
                    // unless it builds a foreign recipient.
                    empresaFiscal = deserializarElementoExtranjeroReceptor(XReceptor, empresaFiscal);
                }

                // This branch is checked after the foreign one and receives its result. If the
                // domestic helper builds an object, that object replaces the foreign recipient. If
                // it fails before building anything, it hands the foreign result back unchanged.
                if (_nacional.Count > 0)
                {
                    empresaFiscal = deserializarElementoNacionalRerceptor(XReceptor, empresaFiscal);
                }

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Receptor  | Retencion | " + error.Message, TipoLog.LOG_INFO);
            }
            return empresaFiscal;

        }

        /// <summary>
        /// Creates one EmpresaFiscal per Extranjero descendant of the first receptor node, and the
        /// last element wins. The object carries the RFC, name, CFDI use and regime, a Direccion
        /// holding only the postal code, and a ResidenciaFiscal. When no element is found, or an
        /// exception occurs before the first object is built, the incoming empresaFiscal is
        /// returned untouched.
        /// </summary>
        private EmpresaFiscal deserializarElementoExtranjeroReceptor(XmlNodeList xmlNodoReceptor, EmpresaFiscal empresaFiscal)
        {

            try
            {


                // The helper repeats the lookup on its own parameter rather than relying on the
                // field that deserializarReceptor filled.
                _extranjero = ((XmlElement)xmlNodoReceptor[0]).GetElementsByTagName("Extranjero", NAME_SPACE_RETENCION_2_0);

                if (_extranjero.Count > 0)
                {
                    foreach (XmlElement NodoExtranjero in _extranjero)
                    {
                        string nacionalidad = "";
                        string rfc = "";
                        string nombre = "";
                        string residenciaFiscal = "";
                        string domicilioFiscalR = "";
                        string RegimenFiscalR = "";
                        string UsoCFDI = "";
                        string NumRegIdTrib = "";

                        Direccion direccion = null;
                        ResidenciaFiscal residenciaFiscalR = null;

                        // The isAttributeRequired call sits inside the try. If it throws, the
                        // whole foreign recipient is dropped and the error is logged.
                        nacionalidad = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "NacionalidadR");
                        rfc = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "Rfc");
                        nombre = XMLDocumentUtil.isAttributeRequired(NodoExtranjero, "NomDenRazSocR");
                        UsoCFDI = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "UsoCFDI");
                        domicilioFiscalR = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "DomicilioFiscalReceptor");
                        RegimenFiscalR = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "RegimenFiscalReceptor");
                        residenciaFiscal = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "ResidenciaFiscal");
                        NumRegIdTrib = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "NumRegIdTribR");

                        // The NumRegIdTribR value is stored twice: inside the ResidenciaFiscal as
                        // its registration ID, and directly on the EmpresaFiscal as its tax
                        // registration number.
                        residenciaFiscalR = new ResidenciaFiscal();
                        residenciaFiscalR.setNumeroRegistroID(NumRegIdTrib);
                        residenciaFiscalR.setResidenciaFiscal(residenciaFiscal);

                        // DomicilioFiscalReceptor is kept as a postal code only; no other address
                        // part is filled.
                        direccion = new Direccion();
                        direccion.setCodigoPostal(domicilioFiscalR);

                        empresaFiscal = new EmpresaFiscal(new RFC(rfc));
                        empresaFiscal.setNombre(nombre);
                        empresaFiscal.setResidenciaFiscal(residenciaFiscalR);
                        empresaFiscal.setNumeroRegistroTributario(NumRegIdTrib);
                        empresaFiscal.setUsoCFDI(UsoCFDI);
                        empresaFiscal.setDomicilioFiscal(direccion);
                        empresaFiscal.setRegimenFiscal(RegimenFiscalR);

                    }
                }



            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo receptor extranjero" + error.Message, TipoLog.LOG_INFO);
            }




            return empresaFiscal;



        }

        /// <summary>
        /// Creates one EmpresaFiscal per Nacional descendant from RfcR, NomDenRazSocR, CurpR and
        /// the DomicilioFiscalR postal code, and sets the nationality to the fixed text Nacional.
        /// As in the foreign helper, the last element wins, and the incoming value is returned when
        /// nothing is built.
        /// </summary>
        private EmpresaFiscal deserializarElementoNacionalRerceptor(XmlNodeList xmlNodoReceptor, EmpresaFiscal empresaFiscal)
        {

            try
            {


                _nacional = ((XmlElement)xmlNodoReceptor[0]).GetElementsByTagName("Nacional", NAME_SPACE_RETENCION_2_0);


                if (_nacional.Count > 0)
                {


                    foreach (XmlElement NodoNacional in _nacional)
                    {
                        string nacionalidad = "Nacional";
                        string rfc = "";
                        string nombre = "";
                        string domicilioFiscalR = "";
                        string Curp = "";

                        rfc = XMLDocumentUtil.isAttributeOptional(NodoNacional, "RfcR");
                        nombre = XMLDocumentUtil.isAttributeOptional(NodoNacional, "NomDenRazSocR");
                        domicilioFiscalR = XMLDocumentUtil.isAttributeOptional(NodoNacional, "DomicilioFiscalR");
                        Curp = XMLDocumentUtil.isAttributeOptional(NodoNacional, "CurpR");

                        // A new object replaces any foreign recipient passed in, so residence,
                        // CFDI use and regime set by the foreign helper are not carried over.
                        empresaFiscal = new EmpresaFiscal(new RFC(rfc));

                        Direccion direccion = new Direccion();
                        direccion.setCodigoPostal(domicilioFiscalR);

                        empresaFiscal.setNombre(nombre);
                        empresaFiscal.setNacionalidad(nacionalidad);

                        empresaFiscal.setCurp(Curp);
                        empresaFiscal.setDomicilioFiscal(direccion);

                    }
                }



            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo receptor nacional" + error.Message, TipoLog.LOG_INFO);
            }

            return empresaFiscal;
        }

    }
}
