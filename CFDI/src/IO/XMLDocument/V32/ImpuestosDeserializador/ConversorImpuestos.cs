/*
 * Turns the CFDI 3.2 Impuestos node into an ImporteImpuesto. The withheld and transferred totals
 * come from attributes of the first Impuestos element. Then the first Retenciones and the first
 * Traslados element below it are searched for Retencion and Traslado entries, which the retained
 * and transferred tax converters add to the same object. Each node list found is stored in a field
 * so Dispose can release it. Exceptions from the inner steps propagate up to
 * deserializadorImpuestos, which logs them and returns whatever object exists at that point, or
 * null.
 */
using CFDI.src.IO.XMLDocument.V32.ImpuestosDeserializador.Impuesto_Retenido_Deserializador;
using CFDI.src.IO.XMLDocument.V32.ImpuestosDeserializador.Impuesto_Trasladado_Deserializador;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ImpuestosDeserializador
{
    public class ConversorImpuestos : IDisposable
    {

        /// <summary>
        /// Container lists (Retenciones, Traslados) and item lists (Retencion, Traslado) from the
        /// last parse, kept for Dispose.
        /// </summary>
        private XmlNodeList _nodoRetenciones = null;

        private XmlNodeList _nodoTraslados = null;

        private XmlNodeList _nodoTraslado = null;

        private XmlNodeList _nodoRetencion = null;


        /// <summary>
        /// XImpuesto[0] is the first Impuestos element in the list; with an empty list it is null,
        /// and that null is what the attribute helper receives.
        /// </summary>
        public ImporteImpuesto deserializadorImpuestos(XmlNodeList XImpuesto)
        {

            ImporteImpuesto impuesto = null;

            try
            {


                double totalImpuestoRetenidos = XMLDocumentUtil.isAttributeOptionalDouble(XImpuesto[0], "totalImpuestosRetenidos");

                double totalImpuestosTranslados = XMLDocumentUtil.isAttributeOptionalDouble(XImpuesto[0], "totalImpuestosTrasladados");

                // The constructor takes the transferred total first and the withheld total second,
                // the reverse of the order the attributes are read above.
                impuesto = new ImporteImpuesto(totalImpuestosTranslados, totalImpuestoRetenidos);

                // If this throws, impuesto already holds both totals and is still returned after
                // logging, just without any tax lines.
                deserializadorElementsImpuesto(XImpuesto, impuesto);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Impuestos | V32 | "+ e.Message, TipoLog.LOG_INFO);

            }
            return impuesto;
        }

        /// <summary>
        /// Retenciones is handled before Traslados. Either container may be missing, and then its
        /// converter is simply not called.
        /// </summary>
        public void deserializadorElementsImpuesto(XmlNodeList XImpuesto, ImporteImpuesto impuesto)
        {
            try
            {
                this._nodoRetenciones = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Retenciones", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);


                this._nodoTraslados = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Traslados", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);


                if (this._nodoRetenciones.Count > 0)
                {
                    deserializarRetenidos(_nodoRetenciones, impuesto);
                }

                if (this._nodoTraslados.Count > 0)
                {
                    deserializarTrasladados(_nodoTraslados, impuesto);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Only the first Traslados container is searched. Traslado elements are collected from all
        /// of its descendants and passed as one list, possibly empty, to the transferred tax
        /// converter, which writes into impuesto.
        /// </summary>
        private void deserializarTrasladados(XmlNodeList XTrasladados, ImporteImpuesto impuesto)
        {
            try
            {
                this._nodoTraslado = ((XmlElement)XTrasladados[0]).GetElementsByTagName("Traslado", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);

                ConversorImpuestoTrasladado conversorImpuestoTrasladado = new ConversorImpuestoTrasladado();
                conversorImpuestoTrasladado.nodoImpuestosTrasladados(this._nodoTraslado, impuesto);


            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Mirrors deserializarTrasladados for Retencion elements under the first Retenciones
        /// container.
        /// </summary>
        private void deserializarRetenidos(XmlNodeList XRetenidos, ImporteImpuesto impuesto)
        {
            try
            {
                this._nodoRetencion = ((XmlElement)XRetenidos[0]).GetElementsByTagName("Retencion", XMLDocumentDeserializadorV2.NAME_SPACE_CFD_3_2);

                ConversorImpuestoRetenido conversorImpuestoRetenido = new ConversorImpuestoRetenido();
                conversorImpuestoRetenido.nodoImpuestosRetenidos(this._nodoRetencion, impuesto);

            }
            catch (Exception)
            {

                throw;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases each stored list that was set; lists left null because parsing stopped early
        /// are skipped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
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
