using System;
using System.Xml;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.CFDIRelacionadosMap
{
    /// <summary>
    /// Reads the CfdiRelacionados node of a 3.3 invoice into a single CFDIRelacionados object with
    /// its related-invoice entries.
    /// </summary>
    public class DeserializadorCFDIRelacionados: IDisposable
    {
        private CFDIRelacionados _cfdiRelacionados;
        private XmlNodeList _nodoCFDIRelacionado = null;
        
        /// <summary>
        /// Metodo utilizado para deserializar el nodo cfdiRelacionados.
        /// Se lee directamente los atributos del nodo donde dicho atributos se usaran para deserializar el nodo.
        /// Seteamos el valor en los atributos de cfdiRelacionados.
        /// </summary>
        /// <param name="XCFDIRelacionados">Nodo XML a analizar</param>
        /// <returns>cfdiRelacionados con los datos deserializados</returns>
        public CFDIRelacionados deserializarCFDIRelacionados(XmlNodeList XCFDIRelacionados)
        {
            try
            {
                // Each element replaces the object, so only the last node's TipoRelacion is kept.
                // With an empty list no object is created.
                foreach (XmlElement CFDi in XCFDIRelacionados)
                {
                    _cfdiRelacionados = new CFDIRelacionados();
                    String tipoRelacion = Utils.XMLDocumentUtil.isAttributeRequired(CFDi,"TipoRelacion");
                    _cfdiRelacionados.setTipoRelacion(tipoRelacion);
                }
                // Children are read from the first element of the list only. With an empty list
                // [0] is null and the call throws. That exception is logged below, and the current
                // field value is returned, which is null on a fresh instance.
                deserializarElementosCFDIRelacionados(XCFDIRelacionados, _cfdiRelacionados);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar CFDIRelacionados  | V33 | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return _cfdiRelacionados;
        }
        
        /// <summary>
        /// Metodo utilizado para deserializar los elementos de CFDIRelacionados.
        /// El nodo CFDIRelacionados requiere de elementos hijos("CfdiRelacionado")
        /// </summary>
        /// <param name="xmlNodoCFDIRelacionados">Nodo XML a analizar</param>
        /// <param name="cfdiRelacionados">CFDI a procesar</param>
        private void deserializarElementosCFDIRelacionados(XmlNodeList xmlNodoCFDIRelacionados, CFDIRelacionados cfdiRelacionados)
        {
            try
            {

                _nodoCFDIRelacionado = ((XmlElement)xmlNodoCFDIRelacionados[0]).GetElementsByTagName("CfdiRelacionado", "http://www.sat.gob.mx/cfd/3");
                // At least one CfdiRelacionado is required. This throw is caught and logged by
                // deserializarCFDIRelacionados, which still returns the object with its
                // TipoRelacion set.
                if (!(_nodoCFDIRelacionado.Count > 0))
                {
                    throw new Exception("Nodo CFDIRelacionado es Requerido");
                }
                DeserializadorCFDIRelacionado dCFDIRelacionado = new DeserializadorCFDIRelacionado();
                dCFDIRelacionado.nodoCFDIRelacionado(_nodoCFDIRelacionado, cfdiRelacionados);
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoCFDIRelacionado != null)
                {
                    ((IDisposable)_nodoCFDIRelacionado).Dispose();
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
