/*
 * Reads the nomina12 Percepciones element into a Percepciones object and then fills that object
 * from its child elements. nominaPercepciones must run first: it creates the object from the
 * required TotalGravado and TotalExento and sets the optional TotalSueldos,
 * TotalSeparacionIndemnizacion and TotalJubilacionPensionRetiro. deserializarElementosPercepcion
 * takes that object, sends every Percepcion element to DeserializacionPercepcion, and sets
 * JubilacionPensionRetiro and SeparacionIndemnizacion sub-objects when those elements exist. Both
 * methods log exceptions and return normally, and Dispose releases the node lists and the nested
 * deserializer from the latest call.
 */
using System;
using System.Xml;
using CFDI.src.Complementos.Nomina;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.PercepcionMap;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Jubilacion_Pension_Retiro;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Percepciones.Separacion_Indemizacion;
using CFDI.src.Utils;
using Common.Loggin;

namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12.PercepcionesMap
{
    public class DeserializadorPercepciones : IDisposable
    {
        /// <summary>
        /// This list and the two below are replaced on each deserializarElementosPercepcion call;
        /// only the latest ones are disposed.
        /// </summary>
        private XmlNodeList _nodoPercepcion = null;
        private XmlNodeList _nodoJubilacionPensionRetiro = null;
        private XmlNodeList _nodoSeperacionIndemizacion = null;
        /// <summary>
        /// Kept as a field rather than a local so that Dispose can dispose the
        /// DeserializacionPercepcion created here.
        /// </summary>
        private DeserializacionPercepcion _deserializadorPercepcion = null;

        public CFDI.src.Complementos.Nomina.Percepciones nominaPercepciones(XmlNodeList xNominaPercepciones)
        {
            CFDI.src.Complementos.Nomina.Percepciones _percepciones = null;
            try {

            double _totalSueldos = 0, _totalSeperadorIndemizacion = 0, _totalJubilacionRetiro = 0;
            double _totalGravado = 0, _totalExceto = 0;

            // Every element overwrites all five totals, so the last element decides; e.g.
            // TotalGravado of 1000 and then 800 gives 800. With no elements, all five stay 0.
            foreach (XmlElement elem in xNominaPercepciones) {

                    _totalGravado = XMLDocumentUtil.isAttributeRequiredDouble(elem, "TotalGravado");
                    _totalExceto = XMLDocumentUtil.isAttributeRequiredDouble(elem, "TotalExento");

                    _totalSueldos = XMLDocumentUtil.isAttributeOptionalDouble(elem, "TotalSueldos");
                    _totalSeperadorIndemizacion = XMLDocumentUtil.isAttributeOptionalDouble(elem, "TotalSeparacionIndemnizacion");
                    _totalJubilacionRetiro = XMLDocumentUtil.isAttributeOptionalDouble(elem, "TotalJubilacionPensionRetiro");

                }

                // Only the gravado and exento totals go through the constructor; the optional
                // totals are applied afterwards by setters.
                _percepciones = new CFDI.src.Complementos.Nomina.Percepciones(_totalGravado, _totalExceto);
                _percepciones.setTotalSueldos(_totalSueldos);
                _percepciones.setTotalJubilacionPensionRetiro(_totalJubilacionRetiro);
                _percepciones.setTotalSeparacionIndmnizacion(_totalSeperadorIndemizacion);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | Percepciones | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Null if anything above threw.
            return _percepciones;
        }


        /// <summary>
        /// percepcion should be the object built by nominaPercepciones; the sub-objects found here
        /// are set on it.
        /// </summary>
        public void deserializarElementosPercepcion(XmlNodeList XPercepcion, CFDI.src.Complementos.Nomina.Percepciones percepcion)
        {

            try
            {
                // GetElementsByTagName matches exact local names at any depth below the first node
                // of XPercepcion, so Percepcion does not also match Percepciones, and the other
                // two names are found even when nested.
                _nodoPercepcion = ((XmlElement)XPercepcion[0]).GetElementsByTagName("Percepcion", "http://www.sat.gob.mx/nomina12");
                _nodoJubilacionPensionRetiro = ((XmlElement)XPercepcion[0]).GetElementsByTagName("JubilacionPensionRetiro", "http://www.sat.gob.mx/nomina12");
                _nodoSeperacionIndemizacion = ((XmlElement)XPercepcion[0]).GetElementsByTagName("SeparacionIndemnizacion", "http://www.sat.gob.mx/nomina12");

                if (_nodoPercepcion.Count < 0)
                {
                    LoggerService.LogError("El nodo Percepcion es REQUERIDO", Common.src.Enum.TipoLog.LOG_INFO);
                    throw new Exception("El nodo Percepcion es REQUERIDO");
                }

                // The Percepcion elements are handled before the optional blocks; because all
                // three share one try block, an exception from nodosPercepcion skips both optional
                // blocks.
                _deserializadorPercepcion = new DeserializacionPercepcion();
                _deserializadorPercepcion.nodosPercepcion(_nodoPercepcion, percepcion);

                // Optional block: with no JubilacionPensionRetiro found,
                // setJubilacionPensionRetiro is not called.
                if (_nodoJubilacionPensionRetiro.Count > 0)
                {
                    DeserializadorPercepcionJubilacionPensionRetiro JPensionRetiro = new DeserializadorPercepcionJubilacionPensionRetiro();
                    JubilacionPensionRetiro jpr = JPensionRetiro.nominaJubilacionPensionRetiro(_nodoJubilacionPensionRetiro);
                    percepcion.setJubilacionPensionRetiro(jpr);
                    
                }

                // SeparacionIndemnizacion gets the same optional handling and is set only when at
                // least one element exists.
                if (_nodoSeperacionIndemizacion.Count > 0)
                {
                    DeserializadorPercionesSeparacionIndemizacion SeparacionIndemnizacion = new DeserializadorPercionesSeparacionIndemizacion();
                    SeparacionIndemimnizacion si = SeparacionIndemnizacion.nominaSeparacionIndemizacion(_nodoSeperacionIndemizacion);
                    percepcion.setSeparacionIndemnizacion(si);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Elementos | Percepcion | JubilacionPensionRetiro | SeparacionIndemnizacion | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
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
                if (_nodoPercepcion != null)
                {
                    ((IDisposable)_nodoPercepcion).Dispose();
                }

                if (_nodoJubilacionPensionRetiro != null)
                {
                    ((IDisposable)_nodoJubilacionPensionRetiro).Dispose();
                }

                if (_nodoSeperacionIndemizacion != null)
                {
                    ((IDisposable)_nodoSeperacionIndemizacion).Dispose();
                }

                // Disposed and then nulled, so a second Dispose call does not dispose this nested
                // deserializer again.
                if (_deserializadorPercepcion != null)
                {
                    _deserializadorPercepcion.Dispose();
                    _deserializadorPercepcion = null;
                }


            }

        }
    }
}
