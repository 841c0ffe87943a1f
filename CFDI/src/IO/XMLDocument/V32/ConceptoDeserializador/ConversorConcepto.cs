/*
 * Reads each Concepto element of a version 3.2 comprobante into a Concepto object, together with
 * its InformacionAduanera, CuentaPredial and Parte details, and adds it to the comprobante.
 * deserializarConceptos walks the list, and deserializadorConcepto builds each object from
 * attributes. deserializarConceptosElemets then searches that element for the three child kinds
 * and hands each list to its own converter. The lists for the concept being read are held in
 * fields that Dispose releases.
 */
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador
{
    /// <summary>
    /// Convertir el arbol de nodos en un comprobante en múltiples objetos 
    /// </summary>
    public class ConversorConcepto : IDisposable
    {
        /// <summary>
        /// These are overwritten for each concept. After a full pass they hold the lists of the
        /// last concept read, and only those are released by Dispose.
        /// </summary>
        private System.Xml.XmlNodeList _nodoInformacionAduanera = null;
        private System.Xml.XmlNodeList _nodoCuentaPredial = null;
        private System.Xml.XmlNodeList _nodoParte = null;
        /// <summary>
        /// Convertir los nodos de conceptos y agregarlos al comprobante de la versión 3.2
        /// </summary>
        /// <param name="Nodoconceptos">Nodos en formato XML</param>
        /// <param name="comprobante">Comprobante a llenar</param>
        public void deserializarConceptos(System.Xml.XmlNodeList Nodoconceptos, Comprobante comprobante)
        {
            XmlNodeList conceptosDesglosados = null;

            // Concepts are read and added to the comprobante in document order; one that fails to
            // read is skipped.
            foreach (XmlNode itemCOnceptos in Nodoconceptos)
            {
                // SelectNodes(".") yields a list holding just this concept element, which is the
                // shape deserializarConceptosElemets expects.
                conceptosDesglosados = itemCOnceptos.SelectNodes(".");
                var concepto = deserializadorConcepto(itemCOnceptos);
                if (concepto == null)
                {
                    continue;
                }
                // An exception from the child elements is not caught here, so it stops the loop.
                // Concepts added earlier remain in the comprobante, and later ones are not read.
                deserializarConceptosElemets(conceptosDesglosados, concepto);
                comprobante.addConcepto(concepto);
            }
        }
        /// <summary>
        /// Convertir un nodo de concepto en un concepto de la versión 3.2
        /// </summary>
        /// <param name="XComprobante">Nodo en formato XML</param>
        public Concepto deserializadorConcepto(System.Xml.XmlNode XComprobante)
        {
            // Stays null unless every required attribute is read. The catch below logs the error
            // and leaves it null, which the caller treats as a concept to skip.
            Concepto Concepto = null;
            try
            {
                // cantidad, unidad, descripcion, valorUnitario and importe are required;
                // noIdentificacion is optional.
                var cantidad = CFDI.src.Utils.XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "cantidad");
                var Unidad = CFDI.src.Utils.XMLDocumentUtil.isAttributeRequired(XComprobante, "unidad");
                var Descripcion = CFDI.src.Utils.XMLDocumentUtil.isAttributeRequired(XComprobante, "descripcion");
                var valorUnitario = CFDI.src.Utils.XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "valorUnitario");
                var Importe = CFDI.src.Utils.XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "importe");
                var NumeroIdentificacion = CFDI.src.Utils.XMLDocumentUtil.isAttributeOptional(XComprobante, "noIdentificacion");

                Concepto = new Concepto(cantidad, valorUnitario, Descripcion, Unidad);
                // importe is stored as written, not derived. For example, cantidad 2 and
                // valorUnitario 50 with importe 99 gives a concept whose importe is 99.
                Concepto.setImporte(Importe);
                Concepto.setNumeroIdentificacion(NumeroIdentificacion);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError($@"Error en Deserializar Comprobantes  | Concepto | V32 | {ex.Message}", Common.src.Enum.TipoLog.LOG_INFO);
            }
            return Concepto;
        }

        private void deserializarConceptosElemets(XmlNodeList xmlNodeConcepto, Concepto concepto)
        {
            try
            {
                // GetElementsByTagName searches every descendant of the concept, so an
                // InformacionAduanera nested inside one of its Parte elements is also in this
                // list. Lookups use the namespace in Constant.XmlConstants.NAME_SPACE_CFD_3_0.
                _nodoInformacionAduanera = (xmlNodeConcepto[0] as System.Xml.XmlElement).GetElementsByTagName("InformacionAduanera", Constant.XmlConstants.NAME_SPACE_CFD_3_0);
                _nodoCuentaPredial = (xmlNodeConcepto[0] as System.Xml.XmlElement).GetElementsByTagName("CuentaPredial", Constant.XmlConstants.NAME_SPACE_CFD_3_0);
                _nodoParte = (xmlNodeConcepto[0] as System.Xml.XmlElement).GetElementsByTagName("Parte", Constant.XmlConstants.NAME_SPACE_CFD_3_0);

                // Each child kind is optional and is processed only when at least one element
                // matched.
                if (_nodoInformacionAduanera.Count > 0 )
                {
                    deserializarInformacionAduanera(_nodoInformacionAduanera,concepto);
                }
                if (_nodoCuentaPredial.Count > 0)
                {
                    deserializarCuentaPredial(_nodoCuentaPredial, concepto);
                }
                if (_nodoParte.Count > 0)
                {
                    deserializarParte(_nodoParte, concepto);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void deserializarInformacionAduanera(XmlNodeList nodoInformacionAduanera, Concepto concepto)
        {
            CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador.InformacionAduaneraDeserializador.ConversorInformacionAduanera conversorInformacionAduanera = new InformacionAduaneraDeserializador.ConversorInformacionAduanera();
            // The converter receives the whole list and adds its results to the concept itself.
            conversorInformacionAduanera.nodeInformacionAduanera(nodoInformacionAduanera, concepto);
        }
        private void deserializarCuentaPredial(XmlNodeList nodoCuentaPredial, Concepto concepto)
        {
            CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador.CuentaPredialDeserializador.ConversorCuentaPredialDeserializador conversorCuenta = new CuentaPredialDeserializador.ConversorCuentaPredialDeserializador();
            // The whole list yields a single CuentaPredial, which is added to the concept once.
            CuentaPredial cuenta = conversorCuenta.deserializadorr(nodoCuentaPredial);
            concepto.addCuentaPredial(cuenta);
        }
        private void deserializarParte(XmlNodeList nodoParte, Concepto concepto)
        {
            CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador.ParteDeserializador.ConversorParte conversorParte = new ParteDeserializador.ConversorParte();
            conversorParte.nodoParte(nodoParte,concepto);
        }
        /// <summary>
        /// Dispose de memoria de la instancia
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (_nodoInformacionAduanera != null)
                {
                    ((IDisposable)_nodoInformacionAduanera).Dispose();
                }
                if (_nodoCuentaPredial != null)
                {
                    ((IDisposable)_nodoCuentaPredial).Dispose();
                }
                if (_nodoParte != null)
                {
                    ((IDisposable)_nodoParte).Dispose();
                }
            }
        }
    }
}
