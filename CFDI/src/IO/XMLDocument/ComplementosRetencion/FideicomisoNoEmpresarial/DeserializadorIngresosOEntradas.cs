/*
 * Builds IngresosOEntradas objects from XML: three numeric attributes are read from the node
 * itself, and the IntegracIngresos part comes from descendant elements in the
 * fideicomisonoempresarial namespace. Exceptions raised inside either try block are logged and
 * swallowed. In that case deserializar returns null and mapIntegracIngresos returns whatever
 * IntegracIngresos it holds at that point.
 */
using System;
using System.Xml;
using CFDI.src.Complementos.FideicomisoNoEmpresarial;
using Common.Loggin;
using Common.src.Enum;
using static CFDI.src.Utils.XMLDocumentUtil;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.FideicomisoNoEmpresarial
{
    public class DeserializadorIngresosOEntradas
    {
        public IngresosOEntradas deserializar(XmlNode xIngresosOEntradas)
        {
            IngresosOEntradas ingreso = null;

            try
            {
                double montTotEntradas = isAttributeOptionalDouble(xIngresosOEntradas, "MontTotEntradasPeriodo");
                double partPropFideicom = isAttributeOptionalDouble(xIngresosOEntradas, "PartPropAcumDelFideicom");
                double propDelMont = isAttributeOptionalDouble(xIngresosOEntradas, "PropDelMontTot");
                ingreso = new IngresosOEntradas();
                // mapIntegracIngresos runs twice on the same node, here and again at the end; the
                // object from the later call is the one left set on ingreso.
                ingreso.setIntegracIngresos(mapIntegracIngresos(xIngresosOEntradas));
                ingreso.setMontTotEntradasPeriodo(montTotEntradas);
                ingreso.setPartPropAcumDelFideicom(partPropFideicom);
                ingreso.setPropDelMontTot(propDelMont);
                ingreso.setIntegracIngresos(mapIntegracIngresos(xIngresosOEntradas));
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento FideicomisoNoEmpresarial | IngresosOEntradas | " + e.Message, TipoLog.LOG_INFO);
            }

            return ingreso;
        }

        /// <summary>
        /// Each pass of the loop replaces the previous object, so two IntegracIngresos elements
        /// with Concepto "A" and "B" give an object holding only "B". With no matching element, the
        /// empty object made first is returned.
        /// </summary>
        public IntegracIngresos mapIntegracIngresos(XmlNode xDeduccOSalidas)
        {
            IntegracIngresos integracIngreso = new IntegracIngresos();
            String ns = @"http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial";
            // The cast runs outside the try, so a node that is not an XmlElement throws
            // InvalidCastException to the caller. GetElementsByTagName matches descendants at any
            // depth, not only direct children.
            XmlNodeList nodeList = ((XmlElement)xDeduccOSalidas).GetElementsByTagName("IntegracIngresos", ns);

            try
            {
                foreach (XmlElement element in nodeList)
                {
                    String concepto = element.isAttributeOptional("Concepto");
                    integracIngreso = new IntegracIngresos();
                    integracIngreso.setConcepto(concepto);
                }
            }
            catch (Exception df)
            {
                LoggerService.LogError("Error en Deserializar Complemento | FideicomisoNoEmpresarial |IngresosOEntradas | IntegracIngresos | " + df.Message, TipoLog.LOG_INFO);
            }
            return integracIngreso;
        }
    }
}
