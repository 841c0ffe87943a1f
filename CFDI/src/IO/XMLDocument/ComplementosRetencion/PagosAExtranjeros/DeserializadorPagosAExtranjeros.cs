/*
 * Reads the foreign payments retention complement from XML into a PagosAExtranjeros object in two
 * steps. mapPagosAExtranjeros first copies the version and EsBenefEfectDelCobro attributes of each
 * element, with later elements overwriting earlier ones. It then calls
 * deserializarElementosPagosAExtranjeros, which looks for Beneficiario and NoBeneficiario elements
 * under the first element only. Each kind found is handed to its own deserializer together with
 * the same result object. The node lists found are kept in fields until Dispose releases them.
 */
using CFDI.src.Complementos.PagosAExtranjeros;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Constants;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.PagosAExtranjeros
{
    public class DeserializadorPagosAExtranjeros : IDisposable
    {
        private XmlNodeList _pagosAExtranjeros = null;
        private DeserializadorNoBeneficiario _mapNoBeneficiario = null;
        private DeserializadorBeneficiario _mapBeneficiario = null;
        private XmlNodeList _nodoNoBeneficiario = null;
        private XmlNodeList _nodoBeneficiario = null;
        /// <summary>
        /// Returns the result object whether or not mapping succeeded. Errors in the child step are
        /// logged inside that method and do not reach this catch, so the attributes already set are
        /// kept.
        /// </summary>
        public CFDI.src.Complementos.PagosAExtranjeros.PagosAExtranjeros mapPagosAExtranjeros(XmlNodeList xPagosAExtranjeros)
        {
            CFDI.src.Complementos.PagosAExtranjeros.PagosAExtranjeros pagosAExtranjeros = new CFDI.src.Complementos.PagosAExtranjeros.PagosAExtranjeros();

            try
            {
                foreach (XmlElement node in xPagosAExtranjeros)
                {
                    string version = "";

                    version = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_Version);
                    string esBenefEfectDelCobro = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_EsBenefEfectDelCobro);

                    pagosAExtranjeros.setVersion(version);
                    pagosAExtranjeros.setEsBenefEfectDelCobro(esBenefEfectDelCobro);
                }

                // This runs after the attribute loop, so the child deserializers receive an object
                // that already carries the version and EsBenefEfectDelCobro values.
                deserializarElementosPagosAExtranjeros(xPagosAExtranjeros, pagosAExtranjeros);

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + CFDIIOConstants.C_COMPLEMENTO_PagosAExtranjeros + " | " + ex.Message, TipoLog.LOG_INFO);
            }

            return pagosAExtranjeros;
        }

        /// <summary>
        /// Only element 0 of the list is searched. Child elements of any other element in the list
        /// are ignored.
        /// </summary>
        public void deserializarElementosPagosAExtranjeros(XmlNodeList xPagosAExtranjeros, CFDI.src.Complementos.PagosAExtranjeros.PagosAExtranjeros pagosAExtranjeros)
        {
            try
            {
                // GetElementsByTagName with a local name and namespace URI matches descendants at
                // any depth, not just direct children. It also only matches elements in the
                // complement's namespace.
                _nodoBeneficiario = ((XmlElement)xPagosAExtranjeros[0]).GetElementsByTagName(CFDIIOConstants.C_PagosAExtranjeros_Beneficiario, CFDIIOConstants.C_PagosAExtranjeros_Namespace);
                _nodoNoBeneficiario = ((XmlElement)xPagosAExtranjeros[0]).GetElementsByTagName(CFDIIOConstants.C_PagosAExtranjeros_NoBeneficiario, CFDIIOConstants.C_PagosAExtranjeros_Namespace);

                // The two checks are independent, so a document holding both kinds has both
                // mapped, Beneficiario first. With neither kind present, the object is left as the
                // attribute loop set it.
                if (_nodoBeneficiario.Count > 0)
                {
                    _mapBeneficiario = new DeserializadorBeneficiario();
                     _mapBeneficiario.nodeBeneficiario(_nodoBeneficiario, pagosAExtranjeros);
                }

                if (_nodoNoBeneficiario.Count > 0)
                {
                    _mapNoBeneficiario = new DeserializadorNoBeneficiario();
                    _mapNoBeneficiario.nodeNoBeneficiario(_nodoNoBeneficiario, pagosAExtranjeros);
                }

            }
            catch (Exception ex)
            {

                // Any exception here, including one from a child deserializer, stops the remaining
                // mapping and is only logged.
                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + " el complemento PagosAExtranjeros | " + ex.Message, TipoLog.LOG_INFO);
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
                // Each list is nulled after disposal, so calling Dispose twice does not dispose
                // the same list again.
                if (_nodoBeneficiario != null) ((IDisposable)_nodoBeneficiario).Dispose();
                _nodoBeneficiario = null;

                if (_nodoNoBeneficiario != null) ((IDisposable)_nodoNoBeneficiario).Dispose();
                _nodoNoBeneficiario = null;
            }
        }

    }
}
