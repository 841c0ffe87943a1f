/*
 * Turns the recipient node of a retention document into an EmpresaFiscal using the version-1
 * retention namespace. deserializarReceptor inspects only the first node in the list, looks among
 * its descendants for Extranjero and Nacional elements, and calls the matching private helper for
 * each kind present. The foreign helper runs first, so the domestic result wins when both exist.
 * The helpers reuse the shared _extranjero and _nacional fields for their own lookups, and every
 * exception is logged rather than thrown.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Retencion.V10.ReceptorMap
{
    public class DeserializadorReceptorV10
    {

        /// <summary>
        /// Namespace that Extranjero, Nacional and their lookups must belong to; elements with
        /// these local names in any other namespace are not matched.
        /// </summary>
        public static String NAME_SPACE_RETENCION_1_0 = "http://www.sat.gob.mx/esquemas/retencionpago/1";

        /// <summary>
        /// Overwritten by every lookup in this class, both in deserializarReceptor and in the
        /// helpers, so they hold only the latest result.
        /// </summary>
        private XmlNodeList _nacional;
        private XmlNodeList _extranjero;

        public EmpresaFiscal deserializarReceptor(XmlNodeList XReceptor)
        {

            EmpresaFiscal empresaFiscal = null;


            // An empty list or a first node that is not an element makes the first call throw; the
            // catch logs it and null is returned.
            try
            {
                string nacionalidadR = "";
                nacionalidadR = ((XmlElement)XReceptor[0]).
                    GetAttribute("NacionalidadR", NAME_SPACE_RETENCION_1_0);

                // These lookups search every descendant of the first node, not just its direct
                // children.
                _extranjero = ((XmlElement)XReceptor[0]).GetElementsByTagName("Extranjero", NAME_SPACE_RETENCION_1_0);
                _nacional = ((XmlElement)XReceptor[0]).GetElementsByTagName("Nacional", NAME_SPACE_RETENCION_1_0);

                if (_extranjero.Count > 0)
                {
                    // Called with a null empresaFiscal, so the result stays null unless an
                    // Extranjero element is built.
                    empresaFiscal = deserializarElementoExtranjeroReceptor(XReceptor, empresaFiscal);
                }

                // Receives the foreign result; a domestic element found here replaces it, and a
                // failure before the first build returns it unchanged.
                if (_nacional.Count > 0)
                {
                    empresaFiscal = deserializarElementoNacionalRerceptor(XReceptor, empresaFiscal);
                }

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Receptor  | Retencion  V10| " + error.Message, TipoLog.LOG_INFO);
            }
            return empresaFiscal;

        }

        /// <summary>
        /// Creates an EmpresaFiscal per Extranjero descendant of the first receptor node, keeping
        /// only the last. The object holds the RFC, name, CFDI use and regime, a Direccion with
        /// only the postal code, and a ResidenciaFiscal. The incoming value is returned if nothing
        /// is built.
        /// </summary>
        private EmpresaFiscal deserializarElementoExtranjeroReceptor(XmlNodeList xmlNodoReceptor, EmpresaFiscal empresaFiscal)
        {

            try
            {


                // Queries the parameter again instead of reading the field filled by
                // deserializarReceptor.
                _extranjero = ((XmlElement)xmlNodoReceptor[0]).GetElementsByTagName("Extranjero", NAME_SPACE_RETENCION_1_0);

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

                        // NomDenRazSocR is read with isAttributeRequired. An exception from that
                        // read or any other ends the loop in the catch, and the method returns the
                        // previous element's object or the value passed in.
                        nacionalidad = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "NacionalidadR");
                        rfc = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "Rfc");
                        nombre = XMLDocumentUtil.isAttributeRequired(NodoExtranjero, "NomDenRazSocR");
                        UsoCFDI = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "UsoCFDI");
                        domicilioFiscalR = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "DomicilioFiscalReceptor");
                        RegimenFiscalR = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "RegimenFiscalReceptor");
                        residenciaFiscal = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "ResidenciaFiscal");
                        // The registration number comes from NumRegIdTrib and is stored both in
                        // the ResidenciaFiscal and directly on the EmpresaFiscal.
                        NumRegIdTrib = XMLDocumentUtil.isAttributeOptional(NodoExtranjero, "NumRegIdTrib");

                        residenciaFiscalR = new ResidenciaFiscal();
                        residenciaFiscalR.setNumeroRegistroID(NumRegIdTrib);
                        residenciaFiscalR.setResidenciaFiscal(residenciaFiscal);

                        // Only the postal code of the Direccion is filled, from
                        // DomicilioFiscalReceptor.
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
        /// Creates an EmpresaFiscal per Nacional descendant from RFCRecep, NomDenRazSocR and CURPR,
        /// with the nationality fixed to the text Nacional; the last element wins, and the incoming
        /// value is returned when nothing is built.
        /// </summary>
        private EmpresaFiscal deserializarElementoNacionalRerceptor(XmlNodeList xmlNodoReceptor, EmpresaFiscal empresaFiscal)
        {

            try
            {


                _nacional = ((XmlElement)xmlNodoReceptor[0]).GetElementsByTagName("Nacional", NAME_SPACE_RETENCION_1_0);


                if (_nacional.Count > 0)
                {


                    foreach (XmlElement NodoNacional in _nacional)
                    {
                        string nacionalidad = "Nacional";
                        string rfc = "";
                        string nombre = "";
                        string domicilioFiscalR = "";
                        string Curp = "";

                        rfc = XMLDocumentUtil.isAttributeOptional(NodoNacional, "RFCRecep");
                        nombre = XMLDocumentUtil.isAttributeOptional(NodoNacional, "NomDenRazSocR");
                        Curp = XMLDocumentUtil.isAttributeOptional(NodoNacional, "CURPR");

                        // The new object drops any foreign recipient passed in, including its
                        // residence, CFDI use and regime.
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
