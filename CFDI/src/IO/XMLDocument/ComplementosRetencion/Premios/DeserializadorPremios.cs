/*
 * Reads the prizes retention complement from a list of XML elements into a Premios object.
 * mapPremios takes the version, the EntidadFederativa text and three numeric payment totals from
 * each element and stores them through setters. With several elements, the last one's values win.
 * Any exception is logged and swallowed, and the object is returned as far as it got.
 */
using CFDI.src.Complementos.Premios;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Constants;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.Premios
{
    public class DeserializadorPremios : IDisposable
    {
        private XmlNodeList _premios = null;
        public CFDI.src.Complementos.Premios.Premios mapPremios(XmlNodeList xPremios)
        {
            // Created before the try, so a null or empty list still returns an object, one that no
            // setter has touched.
            CFDI.src.Complementos.Premios.Premios premios = new CFDI.src.Complementos.Premios.Premios();
            try
            {
                // A node that is not an XmlElement fails the foreach cast and ends the loop
                // through the catch.
                foreach (XmlElement node in xPremios)
                {
                    string version = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_Version);
                    string entidadFederativa = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_ENTIDADFEDERATIVA);
                    double montTotPago = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontTotPago);
                    double montTotPagoGrav = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontTotPagoGrav);
                    double montTotPagoExent = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontTotPagoExent);

                    premios.setVersion(version);
                    premios.setEntidadFederativa(entidadFederativa);
                    premios.setMontTotPago(montTotPago);
                    premios.setMontTotPagoGrav(montTotPagoGrav);
                    premios.setMontTotPagoExent(montTotPagoExent);
                }
            }
            catch (Exception ex)
            {
                // Logged with TipoLog.LOG_INFO and not rethrown, so the caller gets no signal of
                // failure beyond the log.
                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + " Complemento | Premios | " + ex.Message, TipoLog.LOG_INFO);
            }

            return premios;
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
                // The null check plus nulling lets Dispose be called more than once.
                if (_premios != null) ((IDisposable)_premios).Dispose();
                _premios = null;
            }
        }
    }
}
