using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V33.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap.ImpuestosTercerosMap
{
    /// <summary>
    /// Representa la clase para deserializar Nodos Hijos Retenciones de la clase Impuestos //
    /// Compatible con V3.3 //
    /// </summary>
    /// <remarks> (13/08/2019)</remarks>
    public class DeserializadorTercerosRetenidos : IDisposable
    {
        //* Atributos
        private XmlNodeList _nodoRetencion = null;

        //* Métodos
        /// <summary>
        /// Representa el método para deserializar el Nodo Hijo Retenciones de la clase Impuestos //
        /// Compatible con V3.3 //
        /// </summary>
        /// <remarks> (13/08/2019)</remarks>
        /// <param name="XRetenidos"></param>
        /// <param name="porCuentadeTerceros"></param>
        public void deserializarRetenidos(XmlNodeList XRetenidos,
            PorCuentadeTerceros porCuentadeTerceros)
        {
            try
            {
                // Only the first node of XRetenidos is searched, for Retencion elements at any
                // depth in the terceros namespace.
                _nodoRetencion = ((XmlElement)XRetenidos[0])
                    .GetElementsByTagName("Retencion", "http://www.sat.gob.mx/terceros");

                if (_nodoRetencion.Count > 0)
                {
                    deserializarRetenido(_nodoRetencion, porCuentadeTerceros);
                }
            }
            catch (Exception)
            {
                // Errors are rethrown unlogged. deserializarRetenido logs its own errors.
                throw;
            }
        }

        /// <summary>
        /// Representa el método para deserializar los Nodos "Retencion" de la
        /// clase Impuestos Retenidos // Compatible con V3.3 //
        /// </summary>
        /// <remarks> (13/08/2019)</remarks>
        /// <param name="XRetenido"></param>
        /// <param name="porCuentadeTerceros"></param>
        public void deserializarRetenido(XmlNodeList XRetenido,
            PorCuentadeTerceros porCuentadeTerceros)
        {
            try
            {
                foreach (XmlElement retencion in XRetenido)
                {
                    double importe = 0;
                    // This is a placeholder Concepto per tax. No concept data is read here.
                    Concepto concepto = new Concepto(0, 0, "", "N/A");

                    String impuesto = retencion.GetAttribute("impuesto");

                    // Retencion carries no tasa, so only impuesto and a required importe are read.
                    importe = XMLDocumentUtil.isAttributeRequiredDouble(retencion, "importe");

                    Impuesto impuestoT = new Impuesto(impuesto, concepto, 0);
                    impuestoT.setImporte(importe);

                    porCuentadeTerceros.addRetenido(impuestoT);
                }
            }
            catch (Exception e)
            {
                // The first failing Retencion ends the loop. Retenidos added before it remain in
                // porCuentadeTerceros.
                LoggerService.LogError(
                    "Error en Deserializar Impuestos | Retenidos | Retenido | V33" +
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
                // The field is null until deserializarRetenidos assigns it.
                if (_nodoRetencion != null)
                {
                    ((IDisposable)_nodoRetencion).Dispose();
                }
            }
        }
        #endregion
    }
}
