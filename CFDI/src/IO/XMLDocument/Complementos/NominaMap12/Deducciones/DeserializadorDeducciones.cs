/*
 * Reads the nomina12 Deducciones element in two passes: nominaDeducciones builds a Deducciones
 * object from its two total attributes, and deserializarElementosDeducciones then hands every
 * Deduccion element beneath the first given node to DeserializadorDeduccion, which fills that same
 * object. Errors in either pass are logged and swallowed, so callers get null or an unchanged
 * object instead of an exception.
 */
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Deducciones
{
    public class DeserializadorDeducciones : IDisposable
    {

        /// <summary>
        /// Holds only the Deduccion list found by the latest deserializarElementosDeducciones call,
        /// which is the one Dispose releases.
        /// </summary>
        private XmlNodeList _nodoDeduccion = null;

        public CFDI.src.Complementos.Nomina.Deducciones nominaDeducciones(XmlNodeList xNominaDeducciones, NominaComprobante nomina = null)
        {
            CFDI.src.Complementos.Nomina.Deducciones _deduciones = null;
            try {
                
                double _totalOtras = 0, _totalImpuestos = 0;
               

                // Each element overwrites both totals, so with several elements the last one's
                // values are used; e.g. TotalOtrasDeducciones of 100 and then 50 gives 50. An
                // empty list leaves both at 0.
                foreach (XmlElement elem in xNominaDeducciones)
                {
                    _totalOtras = XMLDocumentUtil.isAttributeOptionalDouble(elem, "TotalOtrasDeducciones");
                    _totalImpuestos = XMLDocumentUtil.isAttributeOptionalDouble(elem, "TotalImpuestosRetenidos");
                }

                // The optional nomina argument goes straight to the constructor and may be null.
                _deduciones = new CFDI.src.Complementos.Nomina.Deducciones(nomina,_totalOtras, _totalImpuestos);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomina12 | deducciones | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Still null if anything above threw.
            return _deduciones;
        }


        public void deserializarElementosDeducciones(XmlNodeList XDeducciones, CFDI.src.Complementos.Nomina.Deducciones deducciones)
        {
            try
            {
                // GetElementsByTagName matches Deduccion elements at any depth below the first
                // node, not only direct children; an empty XDeducciones makes the indexer return
                // null, and the resulting exception ends in the catch below.
                _nodoDeduccion = ((XmlElement)XDeducciones[0]).GetElementsByTagName("Deduccion", "http://www.sat.gob.mx/nomina12");            

                if (_nodoDeduccion.Count < 0)
                {
                    LoggerService.LogError("El nodo Deducción es REQUERIDO", Common.src.Enum.TipoLog.LOG_INFO);
                    throw new Exception("El nodo Deducción es REQUERIDO");

                }

                DeserializadorDeduccion _deserializadorDeduccion = new DeserializadorDeduccion();
                _deserializadorDeduccion.nodeDeduccion(_nodoDeduccion, deducciones);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Elementos Nomina12 | Deduccion | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_nodoDeduccion != null)
                {
                    ((IDisposable)_nodoDeduccion).Dispose();
                }
            }
        }
    }
}
