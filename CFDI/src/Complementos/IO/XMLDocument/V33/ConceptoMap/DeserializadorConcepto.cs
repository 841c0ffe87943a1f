using System;
using System.Xml;
using CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.ImpuestoMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.ParteMap;
using CFDI.src.IO.XMLDocument.V33.ConceptoMap.PorCuentadeTercerosMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Informacion_AduaneraMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Cuenta_PredialMap;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.ConceptoMap
{
    /// <summary>
    /// Metodo utilizado para deserializar el nodo conceptos,que contiene el nodo Concepto.
    /// esta clase opera concepto en su totalidad.
    /// Si la RS requiere que se le imprima un nuevo conceptio,
    /// este metodo tiene que modificarse. 
    /// </summary>
    /// <version>v3.3</version>
    public class DeserializadorConcepto : IDisposable
    {
        /// <summary>
        /// These lists are replaced on every call, so after the loop they hold only the matches for
        /// the last concepto, and Dispose releases only those.
        /// </summary>
        private XmlNodeList _nodoInformacionAduanera;
        private XmlNodeList _nodoCuentaPredial;
        private XmlNodeList _nodoPartes;
        private XmlNodeList _nodoImpuestos;
        private XmlNodeList _nodoComplementoConcepto;

        private DeserializadorConceptoImpuesto _conceptoImpuesto;
        private DeserializadorParte _parteDeserializador;
        private DeserializadorPorCuentadeTerceros _deserializadorPorCuentadeTerceros;

        /// <summary>
        /// Metodo utilizado para deserializar el nodo conceptos,que contiene el nodo Concepto.
        /// Desde aqui se deserializa los nodos hijos de Concepto.
        /// Aqui se leerán todos los atributos y nodos hijos del Nodo. 
        ///  
        /// Aqui se crea el objeto Concepto. 
        /// Aqui se setea el objeto Concepto. 
        /// </summary>
        /// <param name="Nodoconceptos"> Nodo Conceptos para leerlo</param> 
        /// <param name="comprobante"> Comprobante para agregar el objeto concepto</param> 
        public void deserializarConceptos(XmlNodeList Nodoconceptos, Comprobante comprobante)
        {
            // A concepto that fails to read is skipped. Any exception raised in the loop ends the
            // whole loop and is only logged. Conceptos already added stay on the comprobante, and
            // later Concepto nodes are never read.
            try
            {
                // The count starts at zero, so the first debug line reads n°0.
                int count = 0;
                XmlNodeList nodoConcepto;

                foreach (XmlNode xNodoConcepto in Nodoconceptos)
                {
                    // SelectNodes(".") yields a list holding just this Concepto element. The
                    // element readers below take it as [0] and search beneath it.
                    nodoConcepto = xNodoConcepto.SelectNodes(".");
                    
                    // This returns null when a required attribute fails, and that concepto is
                    // skipped.
                    CFDI.src.Concepto concepto = deserializarConcepto(xNodoConcepto);
                    if (concepto == null)
                    {
                        continue;
                    }
                    deserializarElementosConcepto(nodoConcepto, concepto);

                    // The concepto is added only after its children are read, so a rethrown
                    // failure in a child reader leaves it out of the comprobante.
                    comprobante.addConcepto(concepto);

                    Common.Loggin.LoggerService.LogDebug("Nodo concepto n°" + count + " de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
                    count++;
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en el método: deserializarConceptos |" + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }


        /// <summary>
        /// Metodo utilizado para deserializar el nodo concepto,que contiene sus atributos.
        /// Desde aqui se deserializa los nodos hijos de Concepto.
        /// El desearilizador concepto deseralizara sus nodos hijos
        ///  
        /// Aqui se crea el objeto Concepto. 
        ///	El desearilizador concepto deseralizara sus nodos hijos
        /// Aqui se setea el objeto Concepto. 
        /// </summary>
        /// <param name="Nodoconcepto"> Nodo Concepto</param> 
        /// <returns>concepto</returns>
        public CFDI.src.Concepto deserializarConcepto(XmlNode Nodoconcepto)
        {
            // This stays null when any read below throws, so the caller gets null rather than an
            // exception.
            CFDI.src.Concepto concepto = null;

            try
            {
                String claveProducto = XMLDocumentUtil.isAttributeRequired(Nodoconcepto, "ClaveProdServ");
                double cantidad = XMLDocumentUtil.isAttributeRequiredDouble(Nodoconcepto, "Cantidad");
                String claveUnidad = XMLDocumentUtil.isAttributeRequired(Nodoconcepto, "ClaveUnidad");
                String descripcion = XMLDocumentUtil.isAttributeRequired(Nodoconcepto, "Descripcion");
                double precioUnitario = XMLDocumentUtil.isAttributeRequiredDouble(Nodoconcepto, "ValorUnitario");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(Nodoconcepto, "Importe");
                String numeroIdentificacion = XMLDocumentUtil.isAttributeOptional(Nodoconcepto, "NoIdentificacion");
                String unidad = XMLDocumentUtil.isAttributeOptional(Nodoconcepto, "Unidad");
                double descuento = XMLDocumentUtil.isAttributeOptionalDouble(Nodoconcepto, "Descuento");

                concepto = new CFDI.src.Concepto(cantidad, precioUnitario, descripcion, unidad);
                concepto.setClaveProductoServicio(claveProducto);
                concepto.setNumeroIdentificacion(numeroIdentificacion);
                concepto.setClaveUnidad(claveUnidad);
                concepto.setImporte(importe);
                concepto.setDescuento(descuento);

                Common.Loggin.LoggerService.LogDebug("Deserializando el nodo Concepto de la versión 3.3", Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError
                    ("Error en Deserializar Concepto  | V33 | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return concepto;
        }


        /// <summary>
        /// Método que deserializa el nodo concepto.
        /// Abajo, se usan métodos individuales para deserializar cada nodo del concepto
        /// si se agrega algún nodo nuevo, hacer los mismo que abajo teniendo un método deserializador.
        /// </summary>
        /// <param name="xmlNodoConcepto">nodo que almacena la lista de todos los nodos que contienen el concepto. </param>
        /// <param name="concepto">objeto deserializado de tipo concepto</param>
        public void deserializarElementosConcepto(XmlNodeList xmlNodoConcepto, CFDI.src.Concepto concepto)
        {
            // deserializarConceptos skips a concepto that failed to read, so only another caller
            // can pass null here.
            if (concepto == null)
                throw new ArgumentNullException("Agrega un concepto al menos.");

            // Impuestos errors are logged inside their reader, so the later readers still run.
            // Errors from the other four readers are rethrown to deserializarConceptos and stop
            // the remaining readers.
            deserializarElementoConceptoImpuestos(xmlNodoConcepto, concepto);

            deserializarElementoConceptoInformacionAduanera(xmlNodoConcepto, concepto);

            deserializarElementoConceptoCuentaPredial(xmlNodoConcepto, concepto);

            deserializarElementoConceptoParte(xmlNodoConcepto, concepto);

            deserializarElementoConceptoComplementoConcepto(xmlNodoConcepto, concepto);
        }

        /// <summary>
        /// Método que deserializa el los impuestos del concepto.
        ///	Si el nodo impuesto existe se deserializa sus dos hijos (trasladados y retenidos)
        /// con un metodo individual
        /// </summary>
        /// <param name="xmlNodoConcepto">nodo que almacena la lista de todos los nodos que contienen el concepto. </param>
        /// <param name="concepto">objeto deserializado de tipo concepto</param>
        private void deserializarElementoConceptoImpuestos(XmlNodeList xmlNodoConcepto, CFDI.src.Concepto concepto)
        {
            try
            {
                // GetElementsByTagName matches descendants at any depth, not only direct children,
                // and only in the CFDI 3.3 namespace. Elements with the same local name in another
                // namespace are not matched.
                _nodoImpuestos = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName("Impuestos", "http://www.sat.gob.mx/cfd/3");
                if (_nodoImpuestos.Count > 0)
                {
                    _conceptoImpuesto = new DeserializadorConceptoImpuesto();
                    // The whole list is passed on, but the impuesto reader only looks under its
                    // first element.
                    _conceptoImpuesto.deserializarConceptoImpuesto(_nodoImpuestos, concepto);
                }
            }
            catch (Exception e)
            {
                // The error is logged, not rethrown, so the concepto is still added without the
                // taxes that failed to read.
                Common.Loggin.LoggerService.LogError("Error en encontrar el nodo Impuestos de la versión 3.3" + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Método que deserializar el nodo InformacionAduanera
        /// Se obtiene los hijos del nodo xmlNodoConcepto(gracias al acceso a la información estructurada
        /// se obtiene el nodo InformacionAduanera.
        /// InformacionAduanera es un nodo opcional del Concepto, por ende si la lista no trae ningun
        /// nodo InformacionAduanera no se hace nada).
        /// </summary>
        /// <param name="xmlNodoConcepto">variable que contiene
        /// la lista de todos los nodos que contienen el concepto. </param> 
        private void deserializarElementoConceptoInformacionAduanera(XmlNodeList xmlNodoConcepto, CFDI.src.Concepto concepto)
        {
            try
            {
                _nodoInformacionAduanera = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName("InformacionAduanera", "http://www.sat.gob.mx/cfd/3");
                if (_nodoInformacionAduanera.Count > 0)
                {
                    DeserializadorInformacionAduanera DInformacionAduanera = new DeserializadorInformacionAduanera();
                    DInformacionAduanera.nodoInformacionAduaneras(_nodoInformacionAduanera, concepto);
                }
            }
            catch (Exception)
            {
                // This is rethrown to deserializarConceptos, which logs it and stops reading
                // further conceptos.
                throw;
            }
        }

        /// <summary>
        /// Método que deserializa CuentaPredial
        /// Se obtiene los hijos del nodo xmlNodoConcepto(gracias al acceso a la información estructurada
        /// se obtiene el nodo CuentaPredial.
        /// CuentaPredial es un nodo opcional del Concepto, por ende si la lista no trae ningun
        /// nodo CuentaPredial no se hace nada).
        /// </summary>
        /// <param name="xmlNodoConcepto">variable que contiene
        /// la lista de todos los nodos que contienen el concepto. </param>
        /// <param name="concepto">Objeto concepto</param>
        private void deserializarElementoConceptoCuentaPredial(XmlNodeList xmlNodoConcepto, CFDI.src.Concepto concepto)
        {
            try
            {
                _nodoCuentaPredial = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName("CuentaPredial", "http://www.sat.gob.mx/cfd/3");
                if (_nodoCuentaPredial.Count > 0)
                {
                    DeserializadorCuentaPredial DCuentaPredial = new DeserializadorCuentaPredial();
                    CuentaPredial cuentaPredial = DCuentaPredial.deserializarCuentaPredial(_nodoCuentaPredial);
                    concepto.setCuentaPredial(cuentaPredial);
                    concepto.addCuentaPredial(cuentaPredial);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Método que deserializa el nodo parte
        /// Se obtiene los hijos del nodo xmlNodoConcepto(gracias al acceso a la información estructurada
        /// se obtiene el nodo Parte.
        /// Parte es un nodo opcional del Concepto, por ende si la lista no trae ningun
        /// nodo Parte no se hace nada).
        /// </summary>
        /// <param name="xmlNodoConcepto">variable que contiene
        /// la lista de todos los nodos que contienen el concepto. </param>
        /// <param name="concepto">Objeto concepto</param>
        private void deserializarElementoConceptoParte(XmlNodeList xmlNodoConcepto, CFDI.src.Concepto concepto)
        {
            try
            {
                _nodoPartes = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName("Parte", "http://www.sat.gob.mx/cfd/3");
                if (_nodoPartes.Count > 0)
                {
                    _parteDeserializador = new DeserializadorParte();
                    // Each Parte becomes its own Concepto object and is added to this concepto's
                    // partes.
                    _parteDeserializador.nodoPartes(_nodoPartes, concepto);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Método que deserializa el nodo ComplementoConcepto
        /// Se obtiene los hijos del nodo xmlNodoConcepto(gracias al acceso a la información estructurada
        /// se obtiene el nodo ComplementoConcepto.
        /// ComplementoConcepto es un nodo opcional del Concepto, por ende si la lista no trae ningun
        /// nodo ComplementoConcepto no se hace nada).
        /// </summary>
        /// <param name="xmlNodoConcepto">variable que contiene
        /// la lista de todos los nodos que contienen el concepto. </param>
        /// <param name="concepto">Objeto concepto</param>
        private void deserializarElementoConceptoComplementoConcepto(XmlNodeList xmlNodoConcepto, CFDI.src.Concepto concepto)
        {
            try
            {
                _nodoComplementoConcepto = ((XmlElement)xmlNodoConcepto[0]).GetElementsByTagName("ComplementoConcepto", "http://www.sat.gob.mx/cfd/3");
                if (_nodoComplementoConcepto.Count > 0)
                {
                    _deserializadorPorCuentadeTerceros = new DeserializadorPorCuentadeTerceros();
                    // ComplementoConcepto is handed only to the third-party account reader; no
                    // other complement type is read here.
                    _deserializadorPorCuentadeTerceros.deserializarConceptoImpuesto(_nodoComplementoConcepto, concepto);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This releases only the lists and readers held from the most recent call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // XmlNodeList is cast to IDisposable because it implements Dispose explicitly.
                if (_nodoInformacionAduanera != null)
                {
                    ((IDisposable)_nodoInformacionAduanera).Dispose();
                }
                if (_nodoCuentaPredial != null)
                {
                    ((IDisposable)_nodoCuentaPredial).Dispose();
                }
                if (_nodoPartes != null)
                {
                    ((IDisposable)_nodoPartes).Dispose();
                }
                if (_nodoImpuestos != null)
                {
                    ((IDisposable)_nodoImpuestos).Dispose();
                }
                if (_conceptoImpuesto != null)
                {
                    _conceptoImpuesto.Dispose();
                }
                if (_parteDeserializador != null)
                {
                    _parteDeserializador.Dispose();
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
