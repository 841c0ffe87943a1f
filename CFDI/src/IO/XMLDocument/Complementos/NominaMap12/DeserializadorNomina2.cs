/*
 * Turns each nomina12 payroll element of a CFDI into a NominaComprobante. mapNomina reads the
 * top-level attributes and builds the payment dates and totals. It then calls
 * deserializarElementosNomina, which finds the Emisor, Receptor, Percepciones, Deducciones,
 * OtrosPagos and Incapacidades elements by namespace and hands each one to its own deserializer.
 * The node lists and helper instances are stored in fields, so each call overwrites those of the
 * previous call, and Dispose only reaches the latest set. Both methods catch and log exceptions,
 * so callers get partial results instead of errors.
 */
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Deducciones;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Emisor;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Incapacidades;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.OtrosPagos;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.PercepcionesMap;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12.Receptor;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Collections.Generic;
using System.Xml;
namespace CFDI.src.IO.XMLDocument.Complementos.NominaMap12
{
    public class DeserializadorNomina2 : IDisposable
    {
        /// <summary>
        /// Node lists found under the nomina element of the most recent deserializarElementosNomina
        /// call; each call replaces them.
        /// </summary>
        XmlNodeList _nodoEmisor = null;
        XmlNodeList _nodoReceptor = null;
        XmlNodeList _nodoPercepciones = null;
        XmlNodeList _nodoDeducciones = null;
        XmlNodeList _nodoOtrosPagos = null;
        XmlNodeList _nodoIncapacidades = null;

        /// <summary>
        /// Hold only the children of the first OtrosPagos and the first Incapacidades element.
        /// </summary>
        XmlNodeList _nodoOtroPago = null;
        XmlNodeList _nodoIncapacidad = null;

        /// <summary>
        /// Helper deserializers stay null until their section is first found, and are set back to
        /// null when disposed.
        /// </summary>
        DeserializadorNominaEmisor _emisor = null;
        DeserializadorNominaReceptor _receptor = null;
        DeserializadorPercepciones _Deserializadorpercepcion = null;
        DeserializadorDeducciones _deducciones = null;
        DeserializadorOtroPago _deserializarOtroPago = null;
        DeserializadorIncapacidad _deserializarIncapacidad = null;

        public void mapListaNomina(XmlNodeList xListaNomina)
        {
        }
        /// <summary>
        /// Returns one NominaComprobante per element of xNomina, in document order. Any exception
        /// inside the loop ends the loop, so the list holds only the nominas completed before the
        /// failing element. For example, with three elements where reading the second throws, the
        /// caller gets a list of one.
        /// </summary>
        public List<CFDI.src.Complementos.Nomina.NominaComprobante> mapNomina(XmlNodeList xNomina)
        {
            List<CFDI.src.Complementos.Nomina.NominaComprobante> nominact = new List<CFDI.src.Complementos.Nomina.NominaComprobante>();

            try
            {
                // The foreach casts each node to XmlElement, so a non-element node in the list
                // would throw InvalidCastException and end the loop like any other error.
                foreach (XmlElement elemento in xNomina)
                {
                    CFDI.src.Complementos.Nomina.NominaComprobante nomina = null;

                    string Version = "";
                    string TipoNomina = "";
                    // These have no initial value because each is assigned from a required
                    // attribute before it is used.
                    DateTime FechaPago;
                    DateTime FechaInicialPago;
                    DateTime FechaFinalPago;
                    double NumDiasPagados = 0;
                    double TotalPercepciones = 0;
                    double TotalDeducciones = 0;
                    double TotalOtrosPagos = 0;

                    Version = XMLDocumentUtil.isAttributeRequired(elemento, "Version");
                    TipoNomina = XMLDocumentUtil.isAttributeRequired(elemento, "TipoNomina");
                    FechaPago = XMLDocumentUtil.isAttributeRequiredDateTime(elemento, "FechaPago");
                    FechaInicialPago = XMLDocumentUtil.isAttributeRequiredDateTime(elemento, "FechaInicialPago");
                    FechaFinalPago = XMLDocumentUtil.isAttributeRequiredDateTime(elemento, "FechaFinalPago");
                    NumDiasPagados = XMLDocumentUtil.isAttributeRequiredDouble(elemento, "NumDiasPagados");
                    // The three totals are read as optional, unlike the dates and the day count
                    // above.
                    TotalPercepciones = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "TotalPercepciones");
                    TotalDeducciones = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "TotalDeducciones");
                    TotalOtrosPagos = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "TotalOtrosPagos");


                    CFDI.src.Complementos.Nomina.FechaPago fPago = new CFDI.src.Complementos.Nomina.FechaPago();
                    fPago.setFecha(FechaPago);
                    fPago.setFechaInicial(FechaInicialPago);
                    fPago.setFechaFinal(FechaFinalPago);

                    nomina = new CFDI.src.Complementos.Nomina.NominaComprobante();
                    nomina.setVersion(Version);
                    nomina.setTipoNomina(TipoNomina);
                    nomina.setFechaPago(fPago);
                    nomina.setNumeroDiasPagados(NumDiasPagados);
                    nomina.setTotalPercepciones(TotalPercepciones);
                    nomina.setTotalDeducciones(TotalDeducciones);
                    nomina.setTotalOtrosPagos(TotalOtrosPagos);

                    // Errors in the sections are logged inside deserializarElementosNomina and do
                    // not reach this loop, so the nomina is still added even when its Receptor or
                    // later sections could not be read.
                    deserializarElementosNomina(elemento, nomina);

                    nominact.Add(nomina);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Nomiona12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return nominact;
        }
        /// <summary>
        /// Fills the nomina's sections in a fixed order: Emisor, Receptor, Percepciones,
        /// Deducciones, OtrosPagos, Incapacidades. Each section runs only when its element exists,
        /// except Receptor, which is required. An exception at any step skips every later section.
        /// </summary>
        public void deserializarElementosNomina(XmlElement XNomina, CFDI.src.Complementos.Nomina.NominaComprobante nomina)
        {
            try
            {

                // GetElementsByTagName matches descendants at any depth in the nomina12 namespace,
                // so a same-named element nested deeper also ends up in these lists.
                _nodoEmisor = XNomina.GetElementsByTagName("Emisor", "http://www.sat.gob.mx/nomina12");
                _nodoReceptor = XNomina.GetElementsByTagName("Receptor", "http://www.sat.gob.mx/nomina12");
                _nodoPercepciones = XNomina.GetElementsByTagName("Percepciones", "http://www.sat.gob.mx/nomina12");
                _nodoDeducciones = XNomina.GetElementsByTagName("Deducciones", "http://www.sat.gob.mx/nomina12");
                _nodoOtrosPagos = XNomina.GetElementsByTagName("OtrosPagos", "http://www.sat.gob.mx/nomina12");
                _nodoIncapacidades = XNomina.GetElementsByTagName("Incapacidades", "http://www.sat.gob.mx/nomina12");

                if (_nodoEmisor.Count > 0)
                {
                    _emisor = new DeserializadorNominaEmisor();
                    var emisor = _emisor.nominaEmisor(_nodoEmisor);
                    // Two passes: nominaEmisor builds the object from the attributes, then
                    // deserializarElementosEmisor adds the child elements to that same object.
                    _emisor.deserializarElementosEmisor(_nodoEmisor, emisor);
                    nomina.setEmisor(emisor);
                }

                if (_nodoReceptor.Count <= 0)
                {
                    LoggerService.LogError("Nodo Receptor del complemento de nómina es requerido", TipoLog.LOG_INFO);
                    // This exception is caught by the catch at the end of this method. It is
                    // logged a second time there, the Percepciones through Incapacidades steps are
                    // skipped, and the caller still keeps the nomina without a receptor.
                    throw new Exception("Nodo Receptor del complemento de nómina es requerido");
                }

                _receptor = new DeserializadorNominaReceptor();
                var emplado = _receptor.NominaReceptor(_nodoReceptor);
                _receptor.deserializarElementosReceptor(_nodoReceptor, emplado);
                nomina.setReceptor(emplado);

                if (_nodoPercepciones.Count > 0)
                {
                    _Deserializadorpercepcion = new DeserializadorPercepciones();
                    var percepcion = _Deserializadorpercepcion.nominaPercepciones(_nodoPercepciones);
                    _Deserializadorpercepcion.deserializarElementosPercepcion(_nodoPercepciones, percepcion);
                    nomina.setPercepciones(percepcion);
                }

                if (_nodoDeducciones.Count > 0)
                {
                    _deducciones = new DeserializadorDeducciones();
                    // Unlike the other builders, nominaDeducciones is also given the nomina
                    // itself.
                    var deduciones = _deducciones.nominaDeducciones(_nodoDeducciones, nomina);
                    _deducciones.deserializarElementosDeducciones(_nodoDeducciones, deduciones);
                    nomina.setDeducciones(deduciones);
                }

                if (_nodoOtrosPagos.Count > 0)
                {
                    // Only the OtroPago elements under the first OtrosPagos element are collected.
                    // nodesOtroPago is handed the nomina, and no value is taken back here.
                    _nodoOtroPago = ((XmlElement)_nodoOtrosPagos[0]).GetElementsByTagName("OtroPago", "http://www.sat.gob.mx/nomina12");
                    _deserializarOtroPago = new DeserializadorOtroPago();
                    _deserializarOtroPago.nodesOtroPago(_nodoOtroPago, nomina);
                }

                if (_nodoIncapacidades.Count > 0)
                {
                    // The same pattern as OtrosPagos: only Incapacidad elements inside the first
                    // Incapacidades element are read.
                    _nodoIncapacidad = ((XmlElement)_nodoIncapacidades[0]).GetElementsByTagName("Incapacidad", "http://www.sat.gob.mx/nomina12");
                    _deserializarIncapacidad = new DeserializadorIncapacidad();
                    _deserializarIncapacidad.nodoIncapacidad(_nodoIncapacidad, nomina);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Elementos Nomina12 | Emisor | Receptor |Percepciones | Deducciones | OtrosPagos | Incapacidades | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the stored node lists first and then the helper deserializers. Each helper is
        /// set to null, so a repeated Dispose call skips it. XmlNodeList is cast to IDisposable
        /// because it implements Dispose explicitly.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoEmisor != null)
                {
                    ((IDisposable)_nodoEmisor).Dispose();
                }
                if (_nodoReceptor != null)
                {
                    ((IDisposable)_nodoReceptor).Dispose();
                }
                if (_nodoPercepciones != null)
                {
                    ((IDisposable)_nodoPercepciones).Dispose();
                }
                if (_nodoDeducciones != null)
                {
                    ((IDisposable)_nodoDeducciones).Dispose();
                }
                if (_nodoOtrosPagos != null)
                {
                    ((IDisposable)_nodoOtrosPagos).Dispose();
                }
                if (_nodoIncapacidades != null)
                {
                    ((IDisposable)_nodoIncapacidades).Dispose();
                }
                if (_nodoOtroPago != null)
                {
                    ((IDisposable)_nodoOtroPago).Dispose();
                }
                if (_nodoIncapacidad != null)
                {
                    ((IDisposable)_nodoIncapacidad).Dispose();
                }
                if (_emisor != null)
                {
                    _emisor.Dispose();
                    _emisor = null;
                }
                if (_receptor != null)
                {
                    _receptor.Dispose();
                    _receptor = null;
                }

                if (_Deserializadorpercepcion != null)
                {
                    _Deserializadorpercepcion.Dispose();
                    _Deserializadorpercepcion = null;
                }
                if (_deducciones != null)
                {
                    _deducciones.Dispose();
                    _deducciones = null;
                }
                if (_deserializarOtroPago != null)
                {
                    _deserializarOtroPago.Dispose();
                    _deserializarOtroPago = null;
                }
            }
        }
    }
}
