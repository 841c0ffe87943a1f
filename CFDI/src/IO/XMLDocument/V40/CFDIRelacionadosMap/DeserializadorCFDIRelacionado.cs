using System;
using System.Xml;
using CFDI.src.IO.XMLDocument.V40.CFDIRelacionadosMap.CFDIRelacionadoMap;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;

namespace CFDI.src.IO.XMLDocument.V40.CFDIRelacionadosMap
{
    /// <summary>
    /// Representa la clase para deserializar trozo XML de Cfdi Relacionados //
    /// Compatible con CFD 4.0 //
    /// </summary>
    /// <remarks> (2/08/2019)</remarks>
    public class DeserializadorCFDIRelacionado
    {
        //* Atributos
        private XmlNodeList _nodoCFDIRelacionado = null;
        private CFDIRelacionados _cfdiRelacionados;

        //* Métodos
        /// <summary>
        /// Representa el método para deserializar los CFDIRelacionados del comprobante V4.0 //
        /// </summary>
        /// <remarks> (2/08/2019)</remarks>
        /// <param name="XCFDIRelacionados"></param>
        /// <param name="comprobante"></param>
        /// <returns>CFDIRelacionados</returns>
        public CFDIRelacionados deserializarCFDIRelacionados(XmlNodeList XCFDIRelacionados,
            Comprobante comprobante)
        {
            try
            {
                XmlNodeList elementosCFDIRelacionados;
                CFDIRelacionados cFDIRelacionados= null;

                // Each CfdiRelacionados node becomes its own CFDIRelacionados group on the
                // comprobante.
                foreach (XmlNode xmlNodoCFDIRelacionados in XCFDIRelacionados)
                {
                    // SelectNodes(".") yields a list holding only the current node. This lets
                    // deserializarElementosCFDIRelacionados index [0] and search under it.
                    elementosCFDIRelacionados = xmlNodoCFDIRelacionados.SelectNodes(".");

                    // The group is added to comprobante before its children are read. If the
                    // children then fail, the group stays registered with only TipoRelacion set.
                    // The rethrown error ends this loop at the catch below, so later groups are
                    // not read.
                    cFDIRelacionados = deserializarRelacionadoss(
                        xmlNodoCFDIRelacionados, comprobante);

                    deserializarElementosCFDIRelacionados(elementosCFDIRelacionados, cFDIRelacionados);
                    _cfdiRelacionados = cFDIRelacionados;
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar CFDIRelacionados " +
                    " | V40" + " | " + e.Message, TipoLog.LOG_INFO);
            }
            return _cfdiRelacionados;
        }

        /// <summary>
        /// Representa el método para deserializar CFDIRelacionados //
        /// </summary>
        /// <remarks> (2/08/2019)</remarks>
        /// <param name="cfdiRelacionado"></param>
        /// <param name="comprobante"></param>
        /// <returns> cfdiRelacionados </returns>
        public CFDIRelacionados deserializarRelacionadoss(XmlNode cfdiRelacionado,
            Comprobante comprobante)
        {
            // The object is created outside the try, so callers always get a non-null instance.
            // When TipoRelacion fails, that instance is not added to comprobante.
            CFDIRelacionados cfdiRelacionados = new CFDIRelacionados();
            try
            {
                // CFDI 4.0 attribute names are capitalised, unlike the lowercase terceros
                // attributes.
                String tipoRelacion = 
                    XMLDocumentUtil.isAttributeRequired(cfdiRelacionado, "TipoRelacion");

                cfdiRelacionados.setTipoRelacion(tipoRelacion);

                comprobante.addCFDIRelacionados(cfdiRelacionados);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar CFDIRelacionados " +
                    " | V40" + " | " + e.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionados;
        }

        /// <summary>
        /// Representa el método que se encarga de deserializar 
        /// los Elementos XML encontrados en CFDIRelacionados //
        /// </summary>
        /// <remarks> (2/08/2019)</remarks>
        /// <param name="xmlNodoCFDIRelacionados"></param>
        /// <param name="cfdiRelacionados"></param>
        /// <returns> Void </returns>
        private void deserializarElementosCFDIRelacionados(XmlNodeList xmlNodoCFDIRelacionados,
            CFDIRelacionados cfdiRelacionados)
        {
            try
            {
                // This searches descendants of the single group node, in the cfd/4 namespace.
                _nodoCFDIRelacionado = ((XmlElement)xmlNodoCFDIRelacionados[0])
                    .GetElementsByTagName("CfdiRelacionado", "http://www.sat.gob.mx/cfd/4");

                // A CfdiRelacionados without any CfdiRelacionado child is rejected. The exception
                // passes through the rethrow below to the logging catch of the caller.
                if (!(_nodoCFDIRelacionado.Count > 0))
                {
                    throw new Exception("Nodo CFDIRelacionado es Requerido");
                }

                // DeserializadorCFDIRelacionado40 is a separate class from this one. A new
                // instance is made for each group.
                DeserializadorCFDIRelacionado40 deserializadorCfdiRelacionado =
                    new DeserializadorCFDIRelacionado40();

                deserializadorCfdiRelacionado.
                    nodoCFDIRelacionado(_nodoCFDIRelacionado, 
                        cfdiRelacionados);
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Clean memory
        /// <summary>
        /// Representa el método para limpieza de variables no administradas desde memoria //
        /// Envía petición al recolector de basura o símil, sobre la variable no administrada //
        /// Solo aplica para os Microsoft Windows //
        /// </summary>
        /// <remarks> (2/08/2019)</remarks>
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
        /// <remarks> (2/08/2019)</remarks>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The field is null if no group was ever processed. It holds only the list from
                // the last group.
                if (_nodoCFDIRelacionado != null)
                {
                    ((IDisposable)_nodoCFDIRelacionado).Dispose();
                }
            }
        }
        #endregion
    }
}
