/*
 * Turns Concepto XML elements into Concepto objects and adds them to a Comprobante. For each
 * element, deserializadorConcepto reads the attributes first. Only when that yields a Concepto
 * does deserializarConceptosElemets look up InformacionAduanera, CuentaPredial and Parte elements
 * in the cfd/3 namespace and pass each non-empty list to its own converter. The three node-list
 * fields are overwritten for every concepto, so after a run they hold the last item's lists, and
 * Dispose releases those.
 */
using CFDI.src.IO.XMLDocument.V30.ConceptoDeserializador.CuentaPredialDeserializador;
using CFDI.src.IO.XMLDocument.V30.ConceptoDeserializador.InformacionAduaneraDeserializador;
using CFDI.src.IO.XMLDocument.V30.ConceptoDeserializador.ParteDeserializador;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V30.ConceptoDeserializador
{
    public class ConversorConcepto : IDisposable
    {
        /// <summary>
        /// Set by deserializarConceptosElemets for each concepto and read again only by Dispose;
        /// each call replaces the previous item's list.
        /// </summary>
        private XmlNodeList _nodoInformacionAduanera = null;
        private XmlNodeList _nodoCuentaPredial = null;
        private XmlNodeList _nodoParte = null;
        /// <summary>
        /// Items are added in document order. An attribute error is logged and leaves concepto
        /// null, and that item is skipped. An error in a child element propagates and
        /// stops the remaining items.
        /// </summary>
        public void deserializarConceptos(XmlNodeList Nodoconceptos, Comprobante comprobante)
        {
            XmlNodeList nodolistConcepto = null;
            foreach (XmlNode nodoConcepto in Nodoconceptos)
            {
                // The "." XPath selects the node itself, so this one-item list puts the current
                // concepto element at index 0 for deserializarConceptosElemets.
                nodolistConcepto = nodoConcepto.SelectNodes(".");
                Concepto concepto = deserializadorConcepto(nodoConcepto);
                if (concepto == null)
                {
                    continue;
                }
                deserializarConceptosElemets(nodolistConcepto, concepto);
                comprobante.addConcepto(concepto);
            }
        }

        /// <summary>
        /// All six attributes are read before the Concepto is built, so any failure while reading
        /// them leaves concepto null, which deserializarConceptos treats as a skipped item.
        /// </summary>
        public Concepto deserializadorConcepto(XmlNode XComprobante)
        {
            Concepto concepto = null;
            try
            {
                double cantidad = XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "cantidad");
                string unidadMedida = XMLDocumentUtil.isAttributeOptional(XComprobante, "unidad");
                string descripcion = XMLDocumentUtil.isAttributeRequired(XComprobante, "descripcion");
                double valorUnitario = XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "valorUnitario");
                double Importe = XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "importe");
                string noIdentificacion = XMLDocumentUtil.isAttributeOptional(XComprobante, "noIdentificacion");

                concepto = new Concepto(cantidad, valorUnitario, descripcion, unidadMedida);
                concepto.setImporte(Importe);
                concepto.setNumeroIdentificacion(noIdentificacion);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Concepto | V30 | " + e.Message, TipoLog.LOG_INFO);
            }
            return concepto;
        }

        #region  Elementos
        /// <summary>
        /// Expects xmlNodeConcepto[0] to be an XmlElement; the list built with SelectNodes(".") in
        /// deserializarConceptos meets this.
        /// </summary>
        private void deserializarConceptosElemets(XmlNodeList xmlNodeConcepto, Concepto concepto)
        {
            try
            {
                // GetElementsByTagName searches all descendants, not only direct children, so an
                // InformacionAduanera nested inside a Parte is also in this list. Same-named
                // elements in another namespace are ignored.
                this._nodoInformacionAduanera = ((XmlElement)xmlNodeConcepto[0]).GetElementsByTagName("InformacionAduanera", "http://www.sat.gob.mx/cfd/3");
                this._nodoCuentaPredial = ((XmlElement)xmlNodeConcepto[0]).GetElementsByTagName("CuentaPredial", "http://www.sat.gob.mx/cfd/3");
                this._nodoParte = ((XmlElement)xmlNodeConcepto[0]).GetElementsByTagName("Parte", "http://www.sat.gob.mx/cfd/3");


                // Each converter runs only for a non-empty list, so a concepto without these
                // elements gets no converter call.
                if (this._nodoInformacionAduanera.Count > 0)
                {
                    deserializarInformacionAduanera(this._nodoInformacionAduanera, concepto);
                }
                if (this._nodoCuentaPredial.Count > 0)
                {
                    deserializarCuentaPredial(this._nodoCuentaPredial, concepto);
                }
                if (this._nodoParte.Count > 0)
                {
                    deserializarParte(this._nodoParte, concepto);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void deserializarInformacionAduanera(XmlNodeList nodoInformacionAduanera, Concepto concepto)
        {
            ConversorInformacionAduanera consersorInfoAdu = new ConversorInformacionAduanera();
            consersorInfoAdu.nodeInformacionAduanera(nodoInformacionAduanera, concepto);
        }
        private void deserializarCuentaPredial(XmlNodeList nodoCuentaPredial, Concepto concepto)
        {
            ConversorCuentaPredialDeserializador conversorCuenta = new ConversorCuentaPredialDeserializador();
            // The whole CuentaPredial list goes to the converter, which returns one CuentaPredial
            // that is then added to concepto.
            CuentaPredial cuenta = conversorCuenta.deserializadorr(nodoCuentaPredial);
            concepto.addCuentaPredial(cuenta);
        }
        private void deserializarParte(XmlNodeList nodoParte, Concepto concepto)
        {
            ConversorParte conversorParte = new ConversorParte();
            conversorParte.nodoParte(nodoParte, concepto);
        }
        #endregion


        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the three lists from the most recent concepto are disposed, since earlier ones were
        /// replaced in the fields. The null checks cover an instance that never processed a
        /// concepto.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._nodoInformacionAduanera != null)
                {
                    ((IDisposable)this._nodoInformacionAduanera).Dispose();
                }
                if (this._nodoCuentaPredial != null)
                {
                    ((IDisposable)this._nodoCuentaPredial).Dispose();
                }
                if (this._nodoParte != null)
                {
                    ((IDisposable)this._nodoParte).Dispose();
                }


            }
        }
        #endregion

    }
}
