using System;
using System.Xml;
using CFDI.src.Utils;
using Common.src.Enum;
using Common.Loggin;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap.ImpuestosTercerosMap
{
    /// <summary>
    /// Representa la clase para deserializar Nodos Hijos Retenciones de la clase Impuestos //
    /// Compatible con V3.3 //
    /// </summary>
    /// <remarks> (13/08/2019)</remarks>
    public class DeserializadorTercerosRetenidos40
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
                // Only the first node of XRetenidos is searched. Retencion elements are matched at
                // any depth under it, in the terceros namespace only.
                _nodoRetencion = ((XmlElement)XRetenidos[0])
                    .GetElementsByTagName("Retencion", "http://www.sat.gob.mx/terceros");

                if (_nodoRetencion.Count > 0)
                {
                    deserializarRetenido(_nodoRetencion, porCuentadeTerceros);
                }
            }
            catch (Exception)
            {
                // Errors here reach the caller unlogged. Errors in deserializarRetenido are logged
                // instead.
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
                    // This is a placeholder Concepto per tax, since the Retencion node carries no
                    // concept data.
                    Concepto concepto = new Concepto(0, 0, "", "N/A");

                    String impuesto = retencion.GetAttribute("impuesto");

                    // A Retencion has no tasa here. Only impuesto and a required importe are read.
                    importe = XMLDocumentUtil.isAttributeRequiredDouble(retencion, "importe");

                    Impuesto impuestoT = new Impuesto(impuesto, concepto, 0);
                    impuestoT.setImporte(importe);

                    porCuentadeTerceros.addRetenido(impuestoT);
                }
            }
            catch (Exception e)
            {
                // The first failing Retencion stops the loop. Earlier ones remain added to
                // porCuentadeTerceros, and the error is logged, not thrown.
                LoggerService.LogError(
                    "Error en Deserializar Impuestos | Retenidos | Retenido | V40" +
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
                // The field is null if deserializarRetenidos never reached the assignment.
                if (_nodoRetencion != null)
                {
                    ((IDisposable)_nodoRetencion).Dispose();
                }
            }
        }
        #endregion
    }
}
