using System;
using System.Xml;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.Informacion_AduaneraMap;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.ParteMap
{
    /// <summary>
    /// Reads the Parte children of a 4.0 concept as Concepto objects. The part being built and the
    /// last customs list are kept in fields and reused across calls.
    /// </summary>
    public class DeserializadorParte40
    {
        private XmlNodeList _nodoInformacionAduanera = null;

        private Concepto parte;

        /// <summary>
        /// Metodo que recibe una lista de nodos, estos nodos son Part del nodo Concepto de la versión 4.0
        /// </summary>
        /// <param name="nodoPartes">Recibe la lista de nodos Part del XML</param>
        /// <param name="concepto">Recibe el concepto actual</param>
        public void nodoPartes(XmlNodeList nodoPartes, Concepto concepto)
        {
            XmlNodeList atributosPart = null;
            // There is no try/catch here, so an exception propagates to the caller. Parts already
            // added stay on the concept and the remaining ones are not read.
            foreach (XmlNode xNodo in nodoPartes)
            {
                atributosPart = xNodo.SelectNodes(".");
                Concepto parte = deserializador(xNodo);
                // A Parte that cannot be read comes back null and is skipped with its customs data.
                if (parte == null)
                    continue;
                deserializarElementosParte(atributosPart, parte);
                concepto.addParte(parte);
            }
        }

        /// <summary>
        /// Metodo encargado de deserializar el nodo Parte del Concepto de la version 4.0
        /// </summary>
        /// <param name="xNodoParte">Es el nodo en curso </param>
        /// <returns></returns>
        public Concepto deserializador(XmlNode xNodoParte)
        {


            try
            {
                string numeroIdentificacion = "";
                string unidadMedida = "";
                // Descuento is never read from the node, so every part gets 0 as its discount.
                double descuento = 0;
                double valorUnitario = 0;
                double cantidad = 0;
                double importe = 0;
                string claveProductoServicio = "";
                string descripcion = "";

                claveProductoServicio = XMLDocumentUtil.isAttributeRequired(xNodoParte, "ClaveProdServ");
                cantidad = XMLDocumentUtil.isAttributeRequiredDouble(xNodoParte, "Cantidad");
                unidadMedida = XMLDocumentUtil.isAttributeOptional(xNodoParte, "Unidad");
                descripcion = XMLDocumentUtil.isAttributeRequired(xNodoParte, "Descripcion");
                // ValorUnitario and Importe are optional on a part, while on a concept both are
                // read as required.
                valorUnitario = XMLDocumentUtil.isAttributeOptionalDouble(xNodoParte, "ValorUnitario");
                importe = XMLDocumentUtil.isAttributeOptionalDouble(xNodoParte, "Importe");
                numeroIdentificacion = XMLDocumentUtil.isAttributeOptional(xNodoParte, "NoIdentificacion");

                parte = new Concepto(cantidad, valorUnitario, descripcion, unidadMedida);
                parte.setNumeroIdentificacion(numeroIdentificacion);
                parte.setImporte(importe);
                parte.setDescuento(descuento);
                parte.setClaveProductoServicio(claveProductoServicio);

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Conceptos | Parte | V40 | " + error.Message, TipoLog.LOG_INFO);
                parte = null;
            }
            return parte;
        }

        /// <summary>
        /// Metodo encargado de deserializar los nodos secundarios del nodo Part, en este caso InformacionAduanera
        /// </summary>
        /// <param name="XmlNodoParte">Recibe el parametro del nodo en curso de Part</param>
        /// <param name="parte">Recibe el parametro de la instancia Concepto</param>
        public void deserializarElementosParte(XmlNodeList XmlNodoParte, Concepto parte)
        {
            // Errors here are only logged, so the part is still added to the concept without its
            // customs data.
            try
            {
                _nodoInformacionAduanera = ((XmlElement)XmlNodoParte[0]).GetElementsByTagName(
                    "InformacionAduanera", "http://www.sat.gob.mx/cfd/4");


                if (_nodoInformacionAduanera.Count > 0)
                {
                    DeserializadorInformacionAduanera40 deserializadorInfoAduana = new DeserializadorInformacionAduanera40();
                    deserializadorInfoAduana.nodoInformacionAduaneras(_nodoInformacionAduanera, parte);
                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Impuestos | V40" + error.Message, TipoLog.LOG_INFO);
            }



        }
        #region IDisposable Support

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
                    ((IDisposable)_nodoInformacionAduanera).Dispose();
                }
            }
        }
        #endregion
    }
}
