using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador.ParteDeserializador
{
    /// <summary>
    /// Esta clase es una clase extra para el Concepto ya que esta contine mas conceptos si se determina para
    /// conversiones grandes.
    /// </summary>
    public class ConversorParte
    {
        /// <summary>
        /// Este método para el detalle de conceptos que vaporizan y descomponen partes seguir el mismo flujo dentro de los
        /// demás connceptos.
        /// </summary>
        /// <param name="NodoConcepto">Obtine el nodo del consepto mediante la lista de Nodos</param>
        /// <param name="concepto">Mediante el Objeto concepto setea la parte mediante el foreach</param>
        public  void nodoParte(XmlNodeList NodoConcepto, Concepto concepto)
        {
            // Each node becomes one part added in list order; a node that fails to parse is
            // skipped.
            foreach (XmlNode nodo in NodoConcepto)
            {
                Concepto parte = deserializador(nodo);
                if (parte != null)
                    concepto.addParte(parte);
            }
        }
        /// <summary>
        /// Este método se comporta exactamente igual que el concepto.
        /// </summary>
        /// <param name="XParte">Obtiene el xmlNode de la parte la descripción, cantidad y algunos atributos extras.</param>
        /// <returns>Retorna el objeto de parte</returns>
        public Concepto deserializador(XmlNode XParte)
        {
            // Stays null unless every read and setter succeeds, so callers get null on any
            // failure.
            Concepto parte = null;

            try
            {
                // The required reads sit first, so a missing cantidad or descripcion throws before
                // any object is built.
                double cantidad = XMLDocumentUtil.isAttributeRequiredDouble(XParte, "cantidad");
                string descripcion = XMLDocumentUtil.isAttributeRequired(XParte, "descripcion");
                double valorUnitario = XMLDocumentUtil.isAttributeOptionalDouble(XParte, "valorUnitario");
                double importe = XMLDocumentUtil.isAttributeOptionalDouble(XParte, "importe");
                string unidad = XMLDocumentUtil.isAttributeOptional(XParte, "unidad");
                string noIdentificacion = XMLDocumentUtil.isAttributeOptional(XParte, "noIdentificacion");

                // A part has no unit key of its own here, so the fixed text "N/A" fills that
                // constructor slot.
                parte = new Concepto(cantidad, valorUnitario, descripcion, "N/A");
                parte.setImporte(importe);
                parte.setUnidad(unidad);
                parte.setNumeroIdentificacion(noIdentificacion);

            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; the method never throws, it only returns null.
                Common.Loggin.LoggerService.LogError("Error en Deserializar Comprobantes  | Concepto | Parte | V32 | " + e.Message , Common.src.Enum.TipoLog.LOG_INFO);
            }

            return parte;
        }
    }
}
