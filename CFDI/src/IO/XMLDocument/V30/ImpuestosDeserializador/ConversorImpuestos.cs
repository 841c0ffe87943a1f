/*
 * Reads the tax totals and the individual withheld and transferred tax lines of a version 3.0
 * comprobante into one ImporteImpuesto. deserializadorImpuestos reads the two total attributes
 * from the first node of the list and builds the result. It then hands the result to
 * deserializadorElementsImpuesto, which finds the Retenciones and Traslados groups and passes each
 * group's lines to a dedicated converter that adds them to the same object. The node lists found
 * along the way are kept in fields so Dispose can release them.
 */
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.ImpuestosDeserializador
{
    /// <summary>
    /// Convertir el arbol de nodos en un comprobante en múltiples objetos 
    /// </summary>
    public class ConversorImpuestos : IDisposable
    {

        //Nodos de retenidos
        private System.Xml.XmlNodeList _nodoRetenciones = null;
        //Nodos de Trasladados
        private System.Xml.XmlNodeList _nodoTraslados = null;
        /// <summary>
        /// Hold the line elements of the first Traslados and first Retenciones group. Each call
        /// overwrites them, so after several calls they refer to the latest document read.
        /// </summary>
        private System.Xml.XmlNodeList _nodoTraslado = null;
        private System.Xml.XmlNodeList _nodoRetencion = null;


        /// <summary>
        /// Convertir un nodo de impuestos en un importe de impuestos de la versión 3.0
        /// </summary>
        /// <param name="XImpuesto">Nodo en formato XML</param>
        public ImporteImpuesto deserializadorImpuestos(XmlNodeList XImpuesto)
        {
            // Stays null if reading the totals fails, so callers can receive null. Once built, the
            // object is returned even if reading the lines below fails, and it then carries only
            // the lines added before the error.
            ImporteImpuesto importeImpuesto = null;
            try
            {
                // Only the first node of the list is read, so further Impuestos elements are
                // ignored. Both totals are optional attributes, and the result is built from
                // whatever the utility returns when one is absent.
                var totalImpuestosRetenidos = CFDI.src.Utils.XMLDocumentUtil.isAttributeOptionalDouble(XImpuesto[0], "totalImpuestosRetenidos");
                var totalImpuestosTrasladados = CFDI.src.Utils.XMLDocumentUtil.isAttributeOptionalDouble(XImpuesto[0], "totalImpuestosTrasladados");
                // The constructor takes the transferred total first and the withheld total second,
                // the reverse of the order in which they are read above.
                importeImpuesto = new ImporteImpuesto(totalImpuestosTrasladados, totalImpuestosRetenidos);
                deserializadorElementsImpuesto(XImpuesto, importeImpuesto);
            }
            catch (Exception ex)
            {
                // Errors are logged with LOG_INFO and not rethrown, so a malformed Impuestos node
                // never makes this method throw. The caller gets null or a partly filled result
                // instead.
                Common.Loggin.LoggerService.LogError($@"Error en Deserializar Comprobantes  | Impuestos | V30 | {ex.Message}", Common.src.Enum.TipoLog.LOG_INFO);
            }

            return importeImpuesto;
        }

        public void deserializadorElementsImpuesto(XmlNodeList XImpuesto, ImporteImpuesto impuesto)
        {
            try
            {
                // GetElementsByTagName searches every descendant of the first Impuestos element,
                // not only its direct children, and matches names in the CFD 3.0 namespace
                // constant. An empty list, never null, means the group is absent.
                _nodoRetenciones = (XImpuesto[0] as System.Xml.XmlElement).GetElementsByTagName("Retenciones", Constant.XmlConstants.NAME_SPACE_CFD_3_0);
                _nodoTraslados = (XImpuesto[0] as System.Xml.XmlElement).GetElementsByTagName("Traslados", Constant.XmlConstants.NAME_SPACE_CFD_3_0);
                // Each group is optional. Withheld lines are added to impuesto before transferred
                // ones.
                if (_nodoRetenciones.Count > 0)
                {
                    deserializarRetenidos(_nodoRetenciones, impuesto);

                }
                if (_nodoTraslados.Count > 0)
                {
                    deserializarTrasladados(_nodoTraslados, impuesto);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void deserializarTrasladados(XmlNodeList XTrasladados, ImporteImpuesto impuesto)
        {
            try
            {
                // Only Traslado elements under the first Traslados group are read. The converter
                // adds them to impuesto itself and returns nothing.
                _nodoTraslado = (XTrasladados[0] as System.Xml.XmlElement).GetElementsByTagName("Traslado", Constant.XmlConstants.NAME_SPACE_CFD_3_0);
                ImpuestosDeserializador.Impuesto_Trasladado_Deserializador.ConversorImpuestoTrasladado _conversorTraldado = new Impuesto_Trasladado_Deserializador.ConversorImpuestoTrasladado();
                _conversorTraldado.nodoImpuestosTrasladados(_nodoTraslado, impuesto);
            }
            catch (Exception)
            {
                throw;
            }

        }

        private void deserializarRetenidos(XmlNodeList XRetenidos, ImporteImpuesto impuesto)
        {
            try
            {
                // As with transfers, only Retencion elements under the first Retenciones group are
                // searched, and ConversorImpuestoRetenido fills impuesto directly.
                _nodoRetencion = (XRetenidos[0] as System.Xml.XmlElement).GetElementsByTagName("Retencion", Constant.XmlConstants.NAME_SPACE_CFD_3_0);
                ImpuestosDeserializador.Impuesto_Retenido_Deserializador.ConversorImpuestoRetenido _conversorRetenido = new Impuesto_Retenido_Deserializador.ConversorImpuestoRetenido();
                _conversorRetenido.nodoImpuestosRetenidos(_nodoRetencion,  impuesto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Dispose de memoria de la instancia
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {

            // Disposes each node list left by the last read. Fields still null because their group
            // was never searched are skipped.
            if (disposing)
            {
                if (_nodoRetenciones != null)
                {
                    ((IDisposable)_nodoRetenciones).Dispose();
                }
                if (_nodoTraslados != null)
                {
                    ((IDisposable)_nodoTraslados).Dispose();
                }
                if (_nodoTraslado != null)
                {
                    ((IDisposable)_nodoTraslado).Dispose();
                }
                if (_nodoRetencion != null)
                {
                    ((IDisposable)_nodoRetencion).Dispose();
                }
                if (_nodoRetencion != null)
                {
                    ((IDisposable)_nodoRetencion).Dispose();
                }
            }
        }
    }
}
