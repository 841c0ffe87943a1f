using System;
using System.Xml;
using CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Impuesto.RetenidoMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Impuesto.TrasladadoMap;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.ImpuestoMap
{
    /// <summary>
    /// Metodo utilizado para deserializar el nodo 
    /// de impuesto que es hijo para concepto 
    /// en su estructura.
    /// </summary>
    /// <version>v3.3</version>
    public class DeserializadorConceptoImpuesto : IDisposable
    {
        /// <summary>
        /// These fields are replaced on each call, so Dispose releases only the lists from the last
        /// concepto.
        /// </summary>
        private XmlNodeList _nodoConceptoImpuestoTraslados;
        private XmlNodeList _nodoConceptoImpuestoRetenidos;
        private XmlNodeList _nodoConceptoImpuestoTraslado;
        private XmlNodeList _nodoConceptoImpuestoRetenido;

        /// <summary>
        /// Se obtiene los hijos del nodo xComprobante(gracias al acceso a la información estructurada
        /// se obtiene el nodo impuesto.
        /// Impuesto es un nodo opcional del concepto. por ende si la lista no trae ningun
        /// nodo impuesto no se hace nada
        /// En caso de obtener el nodo impuesto se preguntara
        /// si contienes los hijos en importe. solo uno de estos deben de estar para cumplir
        /// con la estructura.
        /// </summary>
        /// <param name="XConceptoImpuesto"> recibe el nodo impuesto para visitar sus hijos</param>
        /// <param name="concepto"> concepto del cfdi para validar el impuesto</param>
        public void deserializarConceptoImpuesto(XmlNodeList XConceptoImpuesto, CFDI.src.Concepto concepto)
        {
            try
            {
                // Both searches run under the first Impuestos element only. Traslados and
                // Retenciones are independent: either, both or neither may be present, and each is
                // read on its own.
                _nodoConceptoImpuestoTraslados = ((XmlElement)XConceptoImpuesto[0]).GetElementsByTagName("Traslados", "http://www.sat.gob.mx/cfd/3");
                _nodoConceptoImpuestoRetenidos = ((XmlElement)XConceptoImpuesto[0]).GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/cfd/3");
                if (_nodoConceptoImpuestoTraslados.Count > 0)
                {
                    deserializarConceptoImpuestoTrasladados(_nodoConceptoImpuestoTraslados, concepto);
                }
                if (_nodoConceptoImpuestoRetenidos.Count > 0)
                {
                    deserializarConceptoImpuestoRetenidos(_nodoConceptoImpuestoRetenidos, concepto);
                }
            }
            catch (Exception e)
            {
                // The error is only logged, and whatever was already set on the concepto stays.
                Common.Loggin.LoggerService.LogError("Error en buscar los nodos Trasladados y Retencion " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Metodo para deserializar el nodo
        /// impuesto cuyo hijo comprobante posee en su estructura xml.
        /// </summary>
        /// <param name="XImpuestoTrasladados">recibe el nodo impuesto
        /// para usarlo como base y visitar sus nodos hijos</param>
        /// <param name="concepto"> concepto del cfdi para validar el nodo impuestos</param>
        public void deserializarConceptoImpuestoTrasladados(XmlNodeList XImpuestoTrasladados, CFDI.src.Concepto concepto)
        {
            try
            {
                // Only Traslado elements under the first Traslados element are passed on.
                _nodoConceptoImpuestoTraslado = ((XmlElement)XImpuestoTrasladados[0]).GetElementsByTagName("Traslado", "http://www.sat.gob.mx/cfd/3");
                // A missing Traslado is logged as an error but not thrown, so the trasladado
                // reader still runs with the empty list.
                if (!(_nodoConceptoImpuestoTraslado.Count > 0))
                {
                    Common.Loggin.LoggerService.LogError("Nodo Trasladado del concepto es requerido para de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
                }
                DeserializarConceptoTrasladado DconceptoTraslado = new DeserializarConceptoTrasladado();
                DconceptoTraslado.nodoTrasladados(_nodoConceptoImpuestoTraslado, concepto);

            }
            catch (Exception e)
            {

                // The error is only logged. This catch is separate from the Retenciones one, so a
                // failure here does not prevent reading Retenciones.
                Common.Loggin.LoggerService.LogError("Error en encontrar el nodo Trasladado de la versión 3.3 " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// This follows the same steps as the Traslados reader, for Retencion elements under the
        /// first Retenciones element.
        /// </summary>
        public void deserializarConceptoImpuestoRetenidos(XmlNodeList XImpuestoRetenidos, CFDI.src.Concepto concepto)
        {
            try
            {
                _nodoConceptoImpuestoRetenido = ((XmlElement)XImpuestoRetenidos[0]).GetElementsByTagName("Retencion", "http://www.sat.gob.mx/cfd/3");
                // A missing Retencion is logged but not thrown, so the retenido reader still runs
                // with the empty list.
                if (!(_nodoConceptoImpuestoRetenido.Count > 0))
                {
                    Common.Loggin.LoggerService.LogError("Nodo Retenido del concepto es requerido para de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
                }
                DeserializadorConceptoRetenido DConceptoRetenido = new DeserializadorConceptoRetenido();
                DConceptoRetenido.nodoConceptoRetenido(_nodoConceptoImpuestoRetenido, concepto);

            }
            catch (Exception e)
            {

                Common.Loggin.LoggerService.LogError("Error en encontrar el nodo Retenido de la versión 3.3 " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoConceptoImpuestoTraslados != null)
                {
                    ((IDisposable)_nodoConceptoImpuestoTraslados).Dispose();
                }
                if (_nodoConceptoImpuestoRetenidos != null)
                {
                    ((IDisposable)_nodoConceptoImpuestoRetenidos).Dispose();
                }
                if (_nodoConceptoImpuestoTraslado != null)
                {
                    ((IDisposable)_nodoConceptoImpuestoTraslado).Dispose();
                }
                if (_nodoConceptoImpuestoRetenido != null)
                {
                    ((IDisposable)_nodoConceptoImpuestoRetenido).Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
