/*
 * Turns each parte child node of a concepto into a Concepto object and attaches it to its parent
 * concepto. nodoParte drives the loop and deserializador handles a single node. deserializador
 * catches and logs its own errors and returns null, which nodoParte then drops, so one bad parte
 * does not stop the rest.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.ConceptoDeserializador.ParteDeserializador
{
    public class ConversorParte
    {
        /// <summary>
        /// Each parte is added in document order; one whose deserialization failed (null) is not
        /// added.
        /// </summary>
        public void nodoParte(XmlNodeList NodoConcepto, Concepto concepto)
        {
            foreach (XmlNode nodo in NodoConcepto)
            {
                Concepto parte = deserializador(nodo);
                if (parte != null)
                    concepto.addParte(parte);
            }
        }

        public Concepto deserializador(XmlNode XParte)
        {
            Concepto parte = null;
            try
            {
                // cantidad, valorUnitario and importe are parsed as doubles.
                double cantidad = XMLDocumentUtil.isAttributeRequiredDouble(XParte, "cantidad");
                string descripcion = XMLDocumentUtil.isAttributeRequired(XParte, "descripcion");
                double valorUnitario = XMLDocumentUtil.isAttributeRequiredDouble(XParte, "valorUnitario");
                double Importe = XMLDocumentUtil.isAttributeRequiredDouble(XParte, "importe");

                string Unidad = XMLDocumentUtil.isAttributeOptional(XParte, "unidad");
                string NoIdentificacion = XMLDocumentUtil.isAttributeOptional(XParte, "noIdentificacion");

                // Every parte gets "N/A" as the fourth constructor argument. importe, unidad and
                // noIdentificacion come from the node through setters after construction.
                parte = new Concepto(cantidad, valorUnitario, descripcion, "N/A");
                parte.setImporte(Importe);
                parte.setUnidad(Unidad);
                parte.setNumeroIdentificacion(NoIdentificacion);
  

            }
            catch (Exception ex)
            {
                // The error is only logged here; the caller receives null.
                LoggerService.LogError("Error en Deserializar Comprobantes  | Concepto | Parte | V30 | " + ex.Message, TipoLog.LOG_INFO);

            }
            return parte;
        }
    }
}
