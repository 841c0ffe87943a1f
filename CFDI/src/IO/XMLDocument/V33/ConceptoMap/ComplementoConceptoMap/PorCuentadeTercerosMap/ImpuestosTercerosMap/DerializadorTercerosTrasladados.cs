using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V33.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap.ImpuestosTercerosMap
{
    /// <summary>
    /// Representa la clase para deserializar Nodos Hijos Trasladados de la clase Impuestos //
    /// Compatible con V3.3 //
    /// </summary>
    /// <remarks> (13/08/2019)</remarks>
    public class DerializadorTercerosTrasladados:IDisposable
    {
        //* Atributos
        private XmlNodeList _nodoTraslado = null;

        //* Métodos
        /// <summary>
        /// Representa el método para deserializar el Nodo Hijo Traslados de la clase Impuestos //
        /// Compatible con V3.3 //
        /// </summary>
        /// <remarks> (13/08/2019)</remarks>
        /// <param name="XTrasladados"></param>
        /// <param name="porCuentadeTerceros"></param>
        public void deserializarTrasladados(XmlNodeList XTrasladados,
            PorCuentadeTerceros porCuentadeTerceros)
        {
            try
            {
                // Only the first node of XTrasladados is searched, for Traslado elements at any
                // depth in the terceros namespace.
                _nodoTraslado = ((XmlElement)XTrasladados[0])
                    .GetElementsByTagName("Traslado", "http://www.sat.gob.mx/terceros");

                if (_nodoTraslado.Count > 0)
                {
                    deserializarTraslado(_nodoTraslado, porCuentadeTerceros);
                }
            }
            catch (Exception)
            {
                // This rethrows without logging. Per-element errors are logged in
                // deserializarTraslado.
                throw;
            }
        }

        /// <summary>
        /// Representa el método para deserializar los Nodos "Traslado" de la
        /// clase Impuestos Trasladados // Compatible con V3.3 //
        /// </summary>
        /// <remarks> (13/08/2019)</remarks>
        /// <param name="XTraslado"></param>
        /// <param name="porCuentadeTerceros"></param>
        public void deserializarTraslado(XmlNodeList XTraslado,
            PorCuentadeTerceros porCuentadeTerceros)
        {
            try
            {
                foreach (XmlElement traslado in XTraslado)
                {
                    double tasaCuota = 0;
                    double importe = 0;
                    // This is a placeholder Concepto per tax. No concept data comes from the
                    // Traslado node.
                    Concepto concepto = new Concepto(0, 0, "", "N/A");

                    String impuesto =   traslado.GetAttribute("impuesto");

                    tasaCuota = XMLDocumentUtil.isAttributeOptionalDouble(traslado, "tasa");
                    // Here importe uses the required variant while tasa stays optional. The V40
                    // reader treats both as optional.
                    importe = XMLDocumentUtil.isAttributeRequiredDouble(traslado, "importe");

                    Impuesto impuestoT=new Impuesto(impuesto, concepto, 0);
                    impuestoT.setTasaCouta(tasaCuota);
                    impuestoT.setImporte(importe);

                    porCuentadeTerceros.addTrasladado(impuestoT);
                }
            }
            catch (Exception e)
            {
                // One failing Traslado stops the loop. Earlier taxes stay added, and the error is
                // logged instead of thrown.
                LoggerService.LogError(
                    "Error en Deserializar Impuestos | Trasladados | Trasladado | V33" + 
                    " | " + e.Message, TipoLog.LOG_INFO);
            }
        }

        #region Clean memory
        /// <summary>
        /// Representa el método para limpieza de variables no administradas desde memoria //
        /// Envía petición al recolector de basura o símil, sobre la variable no administrada //
        /// Solo aplica para os Microsoft Windows //
        /// </summary>
        /// <remarks> (13/08/2019)</remarks>
        public void Dispose()
        {
            // This class declares IDisposable, so it can be used in a using block.
            Dispose(true);
            GC.SuppressFinalize(this);

        }
        /// <summary>
        /// Representa el método para limpieza de variables no administradas desde memoria //
        /// Envía petición al recolector de basura o símil, sobre la variable no administrada //
        /// Solo aplica para os Microsoft Windows //
        /// </summary>
        /// <remarks> (13/08/2019)</remarks>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The field is null until deserializarTrasladados assigns it.
                if (_nodoTraslado != null)
                {
                    ((IDisposable)_nodoTraslado).Dispose();
                }
            }
        }
        #endregion
    }
}
