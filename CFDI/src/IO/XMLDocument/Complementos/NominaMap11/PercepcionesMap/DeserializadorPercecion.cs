/*
 * Reads payroll perception XML nodes into DetalleNomina entries and adds them to a Percepciones
 * collection. nodesPercepcion passes each node to deserializacion. deserializacion reads five
 * required attributes, TipoPercepcion, Clave, Concepto, ImporteGravado and ImporteExento, through
 * XMLDocumentUtil and copies them onto the object. Errors are caught and logged, and that entry is
 * dropped.
 */
using Common.Loggin;
using CFDI.src.Complementos.Nomina;
using CFDI.src.Utils;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap11.PercepcionesMap
{
    public class DeserializadorPercecion
    {
        public void nodesPercepcion(XmlNodeList xNominaPercepcion, CFDI.src.Complementos.Nomina.Percepciones percepciones)
        {
            // One entry is added per node, in document order. A node that fails to parse comes
            // back null and is skipped.
            foreach (XmlNode nodo in xNominaPercepcion)
            {
                DetalleNomina detalleNomina = deserializacion(nodo);
                if (detalleNomina != null)
                    percepciones.addPercepcion(detalleNomina);
            }
        }

        public DetalleNomina deserializacion(XmlNode xNominaPercepcion)
        {
            DetalleNomina percepcion = null;

            try
            {
                // Created before any attribute is read; the catch sets it back to null if a read
                // throws.
                percepcion = new DetalleNomina();

                string tipo = XMLDocumentUtil.isAttributeRequired(xNominaPercepcion, "TipoPercepcion");
                     
                string clave = XMLDocumentUtil.isAttributeRequired(xNominaPercepcion, "Clave");
                
                string concepto = XMLDocumentUtil.isAttributeRequired(xNominaPercepcion, "Concepto");
                
                double importeGravado = XMLDocumentUtil.isAttributeRequiredDouble(xNominaPercepcion, "ImporteGravado");

                double importeExento = XMLDocumentUtil.isAttributeRequiredDouble(xNominaPercepcion, "ImporteExento");

                // The setters run only after all five reads succeed, so on success every field
                // holds a value taken from this node.
                percepcion.setTipo(tipo);
                percepcion.setClave(clave);
                percepcion.setConcepto(concepto);
                percepcion.setImporeGravado(importeGravado);
                percepcion.setImporteExento(importeExento);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomina11 | Percepciones | Percepcion | " + e.Message, TipoLog.LOG_INFO);
                // Without this reset, the empty DetalleNomina created before the reads would be
                // returned and added to the collection with none of its fields set.
                percepcion = null;
            }

            return percepcion;
        }

    }
}
