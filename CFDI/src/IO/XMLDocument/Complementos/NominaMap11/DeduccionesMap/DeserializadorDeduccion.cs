/*
 * Turns payroll deduction XML nodes into DetalleNomina entries and adds them to a Deducciones
 * collection. nodesDeduccion loops over the nodes and calls serializador on each one. serializador
 * reads five required attributes, three strings and two doubles, through XMLDocumentUtil and
 * copies them onto a new DetalleNomina. Any exception from those reads is caught and logged, so a
 * bad node costs only its own entry and the loop goes on.
 */
using CFDI.src.Utils;
using System;
using System.Xml;
using Common.Loggin;
using CFDI.src.Complementos.Nomina;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap11.DeduccionesMap
{
    public class DeserializadorDeduccion
    {
        public void nodesDeduccion(XmlNodeList xNominaDeduccion, CFDI.src.Complementos.Nomina.Deducciones deducciones)
        {
            // Every node adds one entry, in document order. A node that fails to parse returns
            // null from serializador and is skipped.
            foreach (XmlNode nodo in xNominaDeduccion)
            {
                DetalleNomina detalleNomina = serializador(nodo);

                if (detalleNomina != null)
                    deducciones.addDeduccion(detalleNomina);
            }
        }

        public DetalleNomina serializador(XmlNode xNominaDeduccion)
        {
            DetalleNomina deducciones = null;

            try
            {

                // The type comes from TipoDeduccion here. The percepcion reader fills the same
                // DetalleNomina setters from TipoPercepcion instead.
                string tipo = XMLDocumentUtil.isAttributeRequired(xNominaDeduccion, "TipoDeduccion");

                string clave = XMLDocumentUtil.isAttributeRequired(xNominaDeduccion, "Clave");

                string concepto = XMLDocumentUtil.isAttributeRequired(xNominaDeduccion, "Concepto");

                double importeGravado = XMLDocumentUtil.isAttributeRequiredDouble(xNominaDeduccion, "ImporteGravado");

                double importeExento = XMLDocumentUtil.isAttributeRequiredDouble(xNominaDeduccion, "ImporteExento");

                // The object is created only after every attribute is read, so a read that throws
                // returns null here.
                deducciones = new DetalleNomina();
                deducciones.setTipo(tipo);
                deducciones.setClave(clave);
                deducciones.setConcepto(concepto);
                deducciones.setImporeGravado(importeGravado);
                deducciones.setImporteExento(importeExento);
            
            }
            catch(Exception ex)
            {
                // The message names the path Nomina11 | Deducciones | Deduccion and adds the
                // exception text, which tells this failure apart from the other Nomina11 readers
                // that log the same way.
                LoggerService.LogError("Error en Deserializar Complemento | Nomina11 | Deducciones | Deduccion |  " + ex.Message, TipoLog.LOG_INFO);
            }

            return deducciones;
        }
    }
}
