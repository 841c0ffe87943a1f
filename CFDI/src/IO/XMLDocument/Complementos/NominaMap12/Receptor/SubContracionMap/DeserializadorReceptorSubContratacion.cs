/*
 * Parses the payroll receptor's subcontracting nodes into SubContracion objects and attaches each
 * one to the given Empleado, with one addSubContratacion call per node in list order.
 */
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Receptor.SubContracionMap
{
    
    public class DeserializadorReceptorSubContratacion
    {
        public void nodeSubContrataciones(XmlNodeList xNominaEmisorSubContracion,Empleado empleado)
        {
            foreach(XmlNode xSubContracion in xNominaEmisorSubContracion)
            {
                SubContracion subContracion = this.nominaReceptorSubContratacion(xSubContracion);
                // A node that fails to parse is logged inside nominaReceptorSubContratacion and is
                // still added, as null.
                empleado.addSubContratacion(subContracion);
            }
        }

        public SubContracion nominaReceptorSubContratacion(XmlNode xNominaEmisorSubContracion)
        {
            SubContracion subContracion = null;

            try
            { 
                    String rfcLabora = XMLDocumentUtil.isAttributeRequired(xNominaEmisorSubContracion, "RfcLabora");
                    // PorcentajeTiempo is kept as the raw attribute text with no numeric
                    // conversion, while RfcLabora is wrapped in an RFC object before construction.
                    String porcentajeTiempo = XMLDocumentUtil.isAttributeRequired(xNominaEmisorSubContracion, "PorcentajeTiempo");
                    subContracion = new SubContracion(new RFC(rfcLabora), porcentajeTiempo);
            }
            catch(Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | Receptor | SubContratacion |  " + e.Message, TipoLog.LOG_INFO);
            }            
            return subContracion;
        }

    }
}
