using System;
using System.Xml;
using CFDI.src.Utils;
using Common.src.Enum;
using Common.Loggin;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap.ImpuestosTercerosMap
{
    /// <summary>
    /// Representa la clase para deserializar Nodos Hijos Trasladados de la clase Impuestos //
    /// Compatible con V3.3 //
    /// </summary>
    /// <remarks> (13/08/2019)</remarks>
    public class DerializadorTercerosTrasladados40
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
                // Only the first node of XTrasladados is searched. GetElementsByTagName matches
                // descendants at any depth by local name plus the terceros namespace, so a
                // Traslado in another namespace is ignored.
                _nodoTraslado = ((XmlElement)XTrasladados[0])
                    .GetElementsByTagName("Traslado", "http://www.sat.gob.mx/terceros");

                if (_nodoTraslado.Count > 0)
                {
                    deserializarTraslado(_nodoTraslado, porCuentadeTerceros);
                }
            }
            catch (Exception)
            {
                // Errors here are rethrown with their stack trace and are not logged. Errors in
                // deserializarTraslado are logged instead.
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
                    // Each tax gets its own placeholder Concepto with zero values and "N/A". No
                    // concept data is read from these nodes.
                    Concepto concepto = new Concepto(0, 0, "", "N/A");

                    // The terceros attributes are lowercase. GetAttribute returns an empty string,
                    // not null, when "impuesto" is absent.
                    String impuesto = traslado.GetAttribute("impuesto");

                    tasaCuota = XMLDocumentUtil.isAttributeOptionalDouble(traslado, "tasa");
                    // In this reader both tasa and importe use the optional variant. The V33
                    // reader requires importe.
                    importe = XMLDocumentUtil.isAttributeOptionalDouble(traslado, "importe");

                    Impuesto impuestoT=new Impuesto(impuesto, concepto, 0);
                    impuestoT.setTasaCouta(tasaCuota);
                    impuestoT.setImporte(importe);

                    porCuentadeTerceros.addTrasladado(impuestoT);
                }
            }
            catch (Exception e)
            {
                // A failure on one Traslado ends the loop. Taxes added before it stay in
                // porCuentadeTerceros, the rest are skipped, and the error is logged rather than
                // thrown.
                LoggerService.LogError(
                    "Error en Deserializar Impuestos | Trasladados | Trasladado | V40" + 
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
                // The field stays null when deserializarTrasladados was never called or failed
                // before the assignment.
                if (_nodoTraslado != null)
                {
                    ((IDisposable)_nodoTraslado).Dispose();
                }
            }
        }
        #endregion
    }
}
