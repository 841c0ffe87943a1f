/*
 * Reads the interest retention complement from a list of XML elements into an Intereses object.
 * mapIntereses reads a version, three text attributes and three numeric amounts from each element
 * and passes them to the matching setters. When the list holds several elements, each one
 * overwrites the values set by the one before, so the last element's values remain. Errors are
 * logged and never rethrown.
 */
using CFDI.src.Complementos.Intereses;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Constants;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.Intereses
{
    public class DeserializadorIntereses : IDisposable
    {
        private XmlNodeList _intereses = null;
        /// <summary>
        /// Always returns the new object, even when it could not be filled. A null list makes the
        /// foreach throw into the catch. An empty list skips the loop, so no setter is called. A
        /// failure on a later element keeps whatever the earlier iterations already set.
        /// </summary>
        public CFDI.src.Complementos.Intereses.Intereses mapIntereses(XmlNodeList xIntereses)
        {
            CFDI.src.Complementos.Intereses.Intereses intereses = new CFDI.src.Complementos.Intereses.Intereses();
            try
            {
                // The foreach casts each item to XmlElement, so a non-element node in the list,
                // such as text or a comment, throws InvalidCastException and ends the loop.
                foreach (XmlElement node in xIntereses)
                {
                    string version = "";
                    version = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_Version);
                    string sistFinanciero = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_SistFinanciero);
                    string retiroAORESRetInt = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_RetiroAORESRetInt);
                    string operFinancDerivad = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_OperFinancDerivad);
                    double montIntNominal = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontIntNominal);
                    double montIntReal = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontIntReal);
                    double perdida = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_Perdida);
                    intereses.setVersion(version);
                    intereses.setSistFinanciero(sistFinanciero);
                    intereses.setRetiroAORESRetInt(retiroAORESRetInt);
                    intereses.setOperFinancDerivad(operFinancDerivad);
                    intereses.setMontIntNominal(montIntNominal);
                    intereses.setMontIntReal(montIntReal);
                    intereses.setPerdida(perdida);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed and logged with TipoLog.LOG_INFO, so the returned
                // object does not show that mapping failed.
                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + " Complemento | " + CFDIIOConstants.C_INTERESES + " | " + ex.Message, TipoLog.LOG_INFO);
            }

            return intereses;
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
                // The field is nulled after disposal, so a second Dispose call skips the list
                // instead of disposing it again.
                if (_intereses != null) ((IDisposable)_intereses).Dispose();
                _intereses = null;
            }
        }
    }
}
