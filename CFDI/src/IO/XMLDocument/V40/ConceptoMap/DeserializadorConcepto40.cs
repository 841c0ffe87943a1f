using System;
using System.Xml;
using CFDI.src.IO.XMLDocument.Complementos.Instituciones_Educativas_Privadas;
using CFDI.src.IO.XMLDocument.V33.ConceptoMap.ACuentaTerceros;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.Cuenta_PredialMap;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.ImpuestoMap;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.Informacion_AduaneraMap;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.ParteMap;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap
{
    /// <summary>
    /// Reads the Concepto nodes of a CFDI 4.0 document into Concepto objects. The node lists and
    /// helper readers are kept in fields and overwritten for every concept. One instance must
    /// therefore not be shared by concurrent calls, and after a run the fields hold only what the
    /// last concept produced.
    /// </summary>
    public class DeserializadorConcepto40
    {

        private XmlNodeList _nodoInformacionAduanera;

        private XmlNodeList _nodoCuentaPredial;

        private XmlNodeList _nodoInstitucionesEducativasPrivadas = null;
        private CFDI.src.IO.XMLDocument.Complementos.Instituciones_Educativas_Privadas.DeserializadorInstitucionesEducativasPrivadas
            _dInstitucionesEducativasPrivadas = null;

        private XmlNodeList _nodoPartes;

        private XmlNodeList _nodoImpuestos;

        private XmlNodeList _nodoComplementoConcepto;

        private XmlNodeList _nodoACuentaTercero;

        private DeserializadorConceptoImpuesto40 _conceptoImpuesto;

        private DeserializadorParte40 _parteDeserializador;

        private DeserializadorPorCuentadeTerceros _deserializadorPorCuentadeTerceros;

        private DeserializadorACuentaTerceros _deserializadorACuentaTerceros;

        /// <summary>
        /// Deserializa la lista de nodeConceptos que se le pasa como parametro, 
        /// mediante el metodo #deserializarConcepto(XmlNode Nodoconcepto) y le pasa los atributos a la instancia de Comprobante.
        /// </summary>
        /// <param name="Nodoconceptos"> Recibe parametros de XmlNodeList</param>
        /// <param name="comprobante">Recibe parametros de Comprobante</param>
        public void deserializarConceptos(XmlNodeList Nodoconceptos, Comprobante comprobante)
        {
            try
            {
                XmlNodeList atributosConcepto;
                int i = 0;
                // Concepts are added in document order. If one cannot be built,
                // deserializarConcepto returns null and that concept is skipped.
                foreach (XmlNode nodoConcepto in Nodoconceptos)
                {
                    // Selecting "." yields a one-item list holding the concept node itself, which
                    // is the shape the element readers expect at index 0.
                    atributosConcepto = nodoConcepto.SelectNodes(".");
                    Concepto concepto = deserializarConcepto(nodoConcepto);
                    if (concepto == null)
                    {
                        continue;
                    }
                    deserializarElementosConcepto(atributosConcepto, concepto);
                    comprobante.addConcepto(concepto);
                    // i starts at zero, so the first concept is logged as n°0.
                    LoggerService.LogDebug("Nodo concepto n°" + i + " de la versión 4.0", TipoLog.LOG_INFO);
                    i++;
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown, so the caller gets no exception when the list
                // of concepts ends early; concepts already added stay on the comprobante.
                LoggerService.LogError("Error en el método: deserializarConceptos |" + e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Deserializa el nodo conceptos para cada concepto de la versión 4.0
        /// </summary>
        /// <param name="Nodoconcepto">Recibe nodos que son hijos de Conceptos</param>
        /// <returns></returns>
        public Concepto deserializarConcepto(XmlNode Nodoconcepto)
        {

            // Stays null when any attribute read or setter throws; callers must expect a null
            // result.
            Concepto conceptoObj = null;

            try
            {
                string claveProductoServicio = XMLDocumentUtil.isAttributeRequired(Nodoconcepto, "ClaveProdServ");
                double cantidad = XMLDocumentUtil.isAttributeRequiredDouble(Nodoconcepto, "Cantidad");
                string claveUnidad = XMLDocumentUtil.isAttributeRequired(Nodoconcepto, "ClaveUnidad");
                string descripcion = XMLDocumentUtil.isAttributeRequired(Nodoconcepto, "Descripcion");
                double valorUnitario = XMLDocumentUtil.isAttributeRequiredDouble(Nodoconcepto, "ValorUnitario");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(Nodoconcepto, "Importe");
                string objetoImp = XMLDocumentUtil.isAttributeRequired(Nodoconcepto, "ObjetoImp");
                string noIdentificacion = XMLDocumentUtil.isAttributeOptional(Nodoconcepto, "NoIdentificacion");
                string unidad = XMLDocumentUtil.isAttributeOptional(Nodoconcepto, "Unidad");
                double descuento = XMLDocumentUtil.isAttributeOptionalDouble(Nodoconcepto, "Descuento");


                // The constructor takes only quantity, unit value, description and unit; every
                // other attribute reaches the concept only through the setters below.
                conceptoObj = new Concepto(cantidad, valorUnitario, descripcion, unidad);
                conceptoObj.setClaveProductoServicio(claveProductoServicio);
                conceptoObj.setNumeroIdentificacion(noIdentificacion);
                conceptoObj.setClaveUnidad(claveUnidad);
                conceptoObj.setObjetoImp(objetoImp);
                conceptoObj.setImporte(importe);
                conceptoObj.setDescuento(descuento);

                LoggerService.LogDebug("Deserializando el nodo Concepto de la versión 4.0", TipoLog.LOG_INFO);
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Concepto  | V40 | " + error.Message, TipoLog.LOG_INFO);
            }
            return conceptoObj;
        }

        /// <summary>
        /// Buscando los nodos tipo Element que pudieran ser nodos hijos del Concepto del XML
        /// </summary>
        /// <param name="xmlNodoConcepto">Ahora lo que busco son los elementos en cada uno de los conceptos</param>
        /// <param name="concepto">Pasando el concepto actual en el que se esta trabajando</param>
        public void deserializarElementosConcepto(XmlNodeList xmlNodoConcepto, Concepto concepto)
        {

            // deserializarConceptos skips a concept that failed to read, so only another caller
            // can pass null here.
            if (concepto == null)
                throw new ArgumentNullException("Agrega un concepto al menos.");

            // The order matters for error handling. The customs, property account and part readers
            // rethrow, so a failure in one of them skips every reader after it and reaches
            // deserializarConceptos. The tax, third-party and private-school readers only log, so
            // processing continues after them.
            deserializarElementoConceptoImpuestos(xmlNodoConcepto, concepto);
            deserializarElementoConceptoInformacionAduanera(xmlNodoConcepto, concepto);
            deserializarElementoConceptoCuentaPredial(xmlNodoConcepto, concepto);
            deserializarElementoConceptoParte(xmlNodoConcepto, concepto);

            deserializarElementoConceptoTerceros(xmlNodoConcepto, concepto);

            deserializarComplementoInstitucionesEducativasPrivadas(xmlNodoConcepto, concepto);

        }

        /// <summary>
        /// Metodo encargado de deserializar Los elementos Impuestos en los nodos Concepto del XML
        /// </summary>
        /// <param name="xmlNodoConcepto"></param>
        /// <param name="concepto"></param>
        private void deserializarElementoConceptoImpuestos(XmlNodeList xmlNodoConcepto, Concepto concepto)
        {
            try
            {

                // GetElementsByTagName matches descendants at any depth, in document order, and
                // only in the CFDI 4.0 namespace; elements in another namespace are not found.
                _nodoImpuestos = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName(
                    "Impuestos", "http://www.sat.gob.mx/cfd/4");
                if (_nodoImpuestos.Count > 0)
                {
                    _conceptoImpuesto = new DeserializadorConceptoImpuesto40();
                    _conceptoImpuesto.deserializarConceptoImpuesto(_nodoImpuestos, concepto);
                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo Impuestos de la versión 3.3" + error.Message, TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoInstitucionesEducativasPrivadas(XmlNodeList xmlNodoConcepto, Concepto concepto)
        {
            try
            {
                // Any ComplementoConcepto element triggers the private-school mapper, which
                // receives the whole list together with the concept.
                _nodoInstitucionesEducativasPrivadas = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName(
                    "ComplementoConcepto", "http://www.sat.gob.mx/cfd/4");
                if (_nodoInstitucionesEducativasPrivadas.Count > 0)
                {
                    _dInstitucionesEducativasPrivadas = new DeserializadorInstitucionesEducativasPrivadas();
                    CFDI.src.Complementos.InstitucionesEducativasPrivadas.InstitucionesEducativasPrivadas _complemento = _dInstitucionesEducativasPrivadas.mapInstitucionesEducativasPrivadas(_nodoInstitucionesEducativasPrivadas, concepto);
                    concepto.setInstitucionesEducativasPrivadas(_complemento);
                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en deserializar Complemento Leyendas Fiscales | " + error.Message, TipoLog.LOG_INFO);
            }

        }

        /// <summary>
        /// Metodo encargado de deserializar el elemento Terceros de los nodos Conceptos
        /// </summary>
        /// <param name="xmlNodoConcepto"></param>
        /// <param name="concepto"></param>
        private void deserializarElementoConceptoTerceros(XmlNodeList xmlNodoConcepto, Concepto concepto)
        {
            try
            {
                // Only ACuentaTerceros in the 4.0 namespace is matched; the result replaces any
                // third-party data already set on the concept.
                _nodoACuentaTercero = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName(
                    "ACuentaTerceros", "http://www.sat.gob.mx/cfd/4");

                if (_nodoACuentaTercero.Count > 0)
                {
                    _deserializadorACuentaTerceros = new DeserializadorACuentaTerceros();
                    ACuentaTercerosCFDI aCuentaTerceros =
                        _deserializadorACuentaTerceros.deserializar(_nodoACuentaTercero);
                    concepto.setACuentaTerceros(aCuentaTerceros);
                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo Terceros de la versión 4.0" + error.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Metodo encargado de deserializar los elementos InformacionAduanera de los nodos conceptos, 
        /// este metodo llama a la clase DeserializadorInformacionAduanera40 con el metodo nodoInformacionAduaneras
        /// </summary>
        /// <param name="xmlNodoConcepto">Recibe el nodo del xml en curso generado de un proceso anterior</param>
        /// <param name="concepto">Recibe el concepto actual</param>
        private void deserializarElementoConceptoInformacionAduanera(XmlNodeList xmlNodoConcepto, Concepto concepto)
        {
            try
            {

                // Errors here are rethrown, so the property account, part, third-party and
                // complement readers are skipped for this concept.
                XmlNamespaceManager nsAduanera = new XmlNamespaceManager(xmlNodoConcepto[0].OwnerDocument.NameTable);
                nsAduanera.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/4");
                _nodoInformacionAduanera = xmlNodoConcepto[0].SelectNodes("cfdi:InformacionAduanera", nsAduanera);

                if (_nodoInformacionAduanera.Count > 0)
                {
                    DeserializadorInformacionAduanera40 deserializadorVersion33 = new DeserializadorInformacionAduanera40();
                    deserializadorVersion33.nodoInformacionAduaneras(_nodoInformacionAduanera, concepto);
                }
            }
            catch
            {
                throw;
            }
        }



        /// <summary>
        /// Metodo encargado de deserializar el elemento CuentaPredial del nodo conceptos, 
        /// si existiera mas de uno este metodo delega la encomienda a la clase DeserializadorCuentaPredial40 
        /// metodo deserializarCuentaPredial
        /// </summary>
        /// <param name="xmlNodoConcepto">Recibe el nodo del xml en curso generado de un proceso anterior</param>
        /// <param name="concepto">Recibe el concepto actual</param>
        private void deserializarElementoConceptoCuentaPredial(XmlNodeList xmlNodoConcepto, Concepto concepto)
        {
            try
            {
                _nodoCuentaPredial = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName(
                  "CuentaPredial", "http://www.sat.gob.mx/cfd/4");

                if (_nodoCuentaPredial.Count > 0)
                {
                    DeserializadorCuentaPredial40 deserializadorVersion40 = new DeserializadorCuentaPredial40();
                    CuentaPredial cuentaPredial = deserializadorVersion40.deserializarCuentaPredial(_nodoCuentaPredial, concepto);

                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Metodo encargado de deserializar el elemento Parte del nodo concepto, 
        /// si existiera mas de uno este metodo delega la encomienda a la clase DeserializadorParte40 
        /// </summary>
        /// <param name="xmlNodoConcepto">Recibe el nodo del xml en curso generado de un proceso anterior</param>
        /// <param name="concepto">Recibe el concepto actual</param>
        private void deserializarElementoConceptoParte(XmlNodeList xmlNodoConcepto, Concepto concepto)
        {
            try
            {
                // Each matching Parte becomes a child Concepto added to this concept, in document
                // order.
                _nodoPartes = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName(
                      "Parte", "http://www.sat.gob.mx/cfd/4");


                if (_nodoPartes.Count > 0)
                {
                    _parteDeserializador = new DeserializadorParte40();
                    _parteDeserializador.nodoPartes(_nodoPartes, concepto);
                }

            }
            catch
            {
                throw;
            }
        }

        #region IDisposable Support

        /// <summary>
        /// The class does not declare IDisposable, so a using block cannot reach this method and it
        /// must be called explicitly. It releases only the lists and helpers left by the most
        /// recent call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {

                if (_nodoInformacionAduanera != null)
                {
                    ((IDisposable)this._nodoInformacionAduanera).Dispose();
                }

                if (_nodoCuentaPredial != null)
                {
                    ((IDisposable)this._nodoCuentaPredial).Dispose();
                }

                if (_nodoPartes != null)
                {
                    ((IDisposable)_nodoPartes).Dispose();
                }

                if (_nodoImpuestos != null)
                {
                    ((IDisposable)this._nodoImpuestos).Dispose();
                }

                if (_conceptoImpuesto != null)
                {
                    this._conceptoImpuesto.Dispose();
                }

                if (_parteDeserializador != null)
                {
                    this._parteDeserializador.Dispose();
                }

                if (_nodoComplementoConcepto != null)
                {
                }
            }
        }
        #endregion

    }
}
