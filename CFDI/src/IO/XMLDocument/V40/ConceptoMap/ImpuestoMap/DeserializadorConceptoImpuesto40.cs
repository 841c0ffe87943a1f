/*
 * Reads the Impuestos element of a CFDI 4.0 concept and hands its tax lines to per-kind
 * deserializers that write them onto the Concepto. deserializarConceptoImpuesto is the entry
 * point: it looks for Traslados and Retenciones groups under the first Impuestos element and calls
 * the matching method for each group it finds. That method collects the Traslado or Retencion
 * elements of the first group and passes them to DeserializarConceptoTrasladado40 or
 * DeserializadorConceptoRetenido40. Every lookup result is kept in a field so Dispose can release
 * it later, and failures are logged rather than thrown.
 */
using System;
using System.Xml;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.ImpuestoMap.RetenidoMap;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.ImpuestoMap.TrasladadoMap;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.ImpuestoMap
{
    public class DeserializadorConceptoImpuesto40
    {
        /// <summary>
        /// Holds the Traslados group list from the latest call; it stays null until
        /// deserializarConceptoImpuesto runs, which is why Dispose checks for null.
        /// </summary>
        private XmlNodeList _nodoConceptoImpuestoTraslados;

        /// <summary>
        /// Holds the Retenciones group list from the latest call, null until the entry point runs.
        /// </summary>
        private XmlNodeList _nodoConceptoImpuestoRetenidos;

        /// <summary>
        /// Holds the Traslado elements found inside the first Traslados group; set only when a
        /// Traslados group exists.
        /// </summary>
        private XmlNodeList _nodoConceptoImpuestoTraslado;

        /// <summary>
        /// Holds the Retencion elements found inside the first Retenciones group; set only when a
        /// Retenciones group exists.
        /// </summary>
        private XmlNodeList _nodoConceptoImpuestoRetenido;

        /// <summary>
        /// Busca los nodos Traslados y Retenciones del nodo Impuestos del concepto de la versión 4.0
        /// </summary>
        /// <param name="XConceptoImpuesto"></param>
        /// <param name="concepto"></param>
        public void deserializarConceptoImpuesto(XmlNodeList XConceptoImpuesto, Concepto concepto)
        {
            try
            {

                // GetElementsByTagName matches the local name in the CFDI 4.0 namespace at any
                // depth, not only among direct children, and only the first Impuestos element
                // passed in is searched.
                _nodoConceptoImpuestoTraslados = ((XmlElement)XConceptoImpuesto[0]).GetElementsByTagName(
                    "Traslados", "http://www.sat.gob.mx/cfd/4");

                _nodoConceptoImpuestoRetenidos = ((XmlElement)XConceptoImpuesto[0]).GetElementsByTagName(
                    "Retenciones", "http://www.sat.gob.mx/cfd/4");

                // A concept may carry transfers, withholdings, both or neither; each group is
                // handled only when present, and transfers are handled before withholdings.
                if (_nodoConceptoImpuestoTraslados.Count > 0)
                {
                    deserializarConceptoImpuestoTrasladados(_nodoConceptoImpuestoTraslados, concepto);
                }

                if (_nodoConceptoImpuestoRetenidos.Count > 0)
                {
                    deserializarConceptoImpuestoRetenidos(_nodoConceptoImpuestoRetenidos, concepto);
                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en buscar los nodos Trasladados y Retencion " + error.Message, TipoLog.LOG_INFO);
            }
        }


        
        /// <summary>
        /// Deserializa los nodos Traslado del concepto de la versión 4.0
        /// </summary>
        /// <param name="XImpuestoTrasladados"></param>
        /// <param name="concepto"></param>
        public void deserializarConceptoImpuestoTrasladados(XmlNodeList XImpuestoTrasladados, Concepto concepto)
        {
            try
            {
                // Only elements under the first Traslados group are collected.
                _nodoConceptoImpuestoTraslado = ((XmlElement)XImpuestoTrasladados[0]).GetElementsByTagName(
                       "Traslado", "http://www.sat.gob.mx/cfd/4");

                // An empty Traslados group is logged as an error but does not stop the method; the
                // empty list still reaches the transfer deserializer.
                if (!(_nodoConceptoImpuestoTraslado.Count > 0))
                {
                    LoggerService.LogError("Nodo Trasladado del concepto es requerido para de la versión 4.0", TipoLog.LOG_INFO);
                }

                DeserializarConceptoTrasladado40 impuestoTrasladado = new DeserializarConceptoTrasladado40();
                impuestoTrasladado.nodoTrasladados(_nodoConceptoImpuestoTraslado, concepto);


            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo Trasladado de la versión 4.0 " + error.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Deserializa los nodos Retencion del concepto de la versión 4.0
        /// </summary>
        /// <param name="XImpuestoRetenidos"></param>
        /// <param name="concepto"></param>
        public void deserializarConceptoImpuestoRetenidos(XmlNodeList XImpuestoRetenidos, Concepto concepto)
        {
            try
            {

                // Same lookup as for transfers: Retencion elements under the first Retenciones
                // group, in the CFDI 4.0 namespace.
                _nodoConceptoImpuestoRetenido = ((XmlElement)XImpuestoRetenidos[0]).GetElementsByTagName(
                   "Retencion", "http://www.sat.gob.mx/cfd/4");

                // An empty Retenciones group is only logged, and the empty list is still passed
                // on.
                if (!(_nodoConceptoImpuestoRetenido.Count > 0))
                {
                    LoggerService.LogError("Nodo Retenido del concepto es requerido para de la versión 4.0", TipoLog.LOG_INFO);
                }

                DeserializadorConceptoRetenido40 impuestoRetencion = new DeserializadorConceptoRetenido40();
                impuestoRetencion.nodoConceptoRetenido(_nodoConceptoImpuestoRetenido, concepto);


            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo Retenido de la versión 4.0 " + error.Message, TipoLog.LOG_INFO);
            }
        }
        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, releases each cached node list that a previous call filled; with
        /// false, nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoConceptoImpuestoTraslados != null)
                {
                    ((IDisposable)this._nodoConceptoImpuestoTraslados).Dispose();
                }

                if (_nodoConceptoImpuestoRetenidos != null)
                {
                    ((IDisposable)this._nodoConceptoImpuestoRetenidos).Dispose();
                }

                if (_nodoConceptoImpuestoTraslado != null)
                {
                    ((IDisposable)this._nodoConceptoImpuestoTraslado).Dispose();
                }

                if (_nodoConceptoImpuestoRetenido != null)
                {
                    ((IDisposable)this._nodoConceptoImpuestoRetenido).Dispose();
                }
            }
        }
        #endregion

    }
}
