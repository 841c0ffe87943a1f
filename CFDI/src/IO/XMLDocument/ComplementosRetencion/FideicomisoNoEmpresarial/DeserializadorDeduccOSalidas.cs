/*
 * Builds a DeduccOSalidas object from its XML node in the non-business trust retention complement.
 * deserializar reads three optional numeric attributes, copies them onto a new object, and then
 * calls mapIntegracEgresos to attach the nested IntegracEgresos data. Errors are logged and
 * swallowed rather than rethrown. Depending on where the failure happens, the caller gets null or
 * a partly filled object instead of an exception.
 */
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.FideicomisoNoEmpresarial
{
    public class DeserializadorDeduccOSalidas
    {
        public CFDI.src.Complementos.FideicomisoNoEmpresarial.DeduccOSalidas deserializar(XmlNode xDeduccOSalidas)
        {
            // Stays null if anything before the constructor call throws, so a failure while
            // reading attributes reaches the caller as a null return after the error is logged.
            CFDI.src.Complementos.FideicomisoNoEmpresarial.DeduccOSalidas deduccOSalidas = null;
            try
            {
                double montTotEgresPeriodo = XMLDocumentUtil.isAttributeOptionalDouble(xDeduccOSalidas, "MontTotEgresPeriodo");
                double propDelMontTot = XMLDocumentUtil.isAttributeOptionalDouble(xDeduccOSalidas, "PropDelMontTot");
                double partPropDelFideicom = XMLDocumentUtil.isAttributeOptionalDouble(xDeduccOSalidas, "PartPropDelFideicom");

                deduccOSalidas = new CFDI.src.Complementos.FideicomisoNoEmpresarial.DeduccOSalidas();
                deduccOSalidas.setPartPropDelFideicom(partPropDelFideicom);
                deduccOSalidas.setMontTotEgresPeriodo(montTotEgresPeriodo);
                deduccOSalidas.setPropDelMontTot(propDelMontTot);
                // This call runs after the object is assigned and its numbers are set. If
                // mapIntegracEgresos throws, the catch below still returns that partly filled
                // object.
                deduccOSalidas.setIntegracEgresos(mapIntegracEgresos(xDeduccOSalidas));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento FideicomisoNoEmpresarial | DeduccOSalidas | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return deduccOSalidas;
        }

        public CFDI.src.Complementos.FideicomisoNoEmpresarial.IntegracEgresos mapIntegracEgresos(XmlNode xDeduccOSalidas)
        {
            // This object is returned unchanged, with no ConceptoS set, when no matching element
            // is found.
            CFDI.src.Complementos.FideicomisoNoEmpresarial.IntegracEgresos integracEgresos = new CFDI.src.Complementos.FideicomisoNoEmpresarial.IntegracEgresos();
            // GetElementsByTagName matches descendants at any depth in the
            // fideicomisonoempresarial namespace, not only direct children. The cast sits outside
            // the try, so a node that is not an XmlElement throws to deserializar.
            XmlNodeList nodeIntegracEgresos = ((XmlElement)xDeduccOSalidas).GetElementsByTagName("IntegracEgresos", "http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial");
            try
            {
                foreach (XmlElement element in nodeIntegracEgresos)
                {
                    string conceptoS = XMLDocumentUtil.isAttributeOptional(element, "ConceptoS");

                    // Each match replaces the previous object, so with two IntegracEgresos
                    // elements only the second one's ConceptoS is returned.
                    integracEgresos = new CFDI.src.Complementos.FideicomisoNoEmpresarial.IntegracEgresos();
                    integracEgresos.setConceptoS(conceptoS);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | FideicomisoNoEmpresarial | IntegracEgresos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return integracEgresos;
        }

    }
}
