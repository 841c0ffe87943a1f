/*
 * Reads the mortgage interest retention complement from a list of XML elements into an
 * InteresesHipotecarios object. mapInteresesHipotecarios takes a version, two text attributes and
 * five numeric amounts from each element and stores them through setters. Each element overwrites
 * the previous one's values, so with several elements only the last is kept. Failures are logged
 * and the partly or wholly empty object is still returned.
 */
using CFDI.src.Complementos.InteresesHipotecarios;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Constants;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.InteresesHipotecarios
{
    /// <summary>
    /// The class has Dispose methods but does not declare IDisposable. A using statement therefore
    /// cannot take it, and callers have to call Dispose directly.
    /// </summary>
    public class DeserializadorInteresesHipotecarios
    {
        private XmlNodeList _intereses = null;

        public CFDI.src.Complementos.InteresesHipotecarios.InteresesHipotecarios mapInteresesHipotecarios(XmlNodeList xIntereses)
        {
            // The object is created before the try, so a null list, an empty list, or an element
            // that throws still yields a non-null result. An empty list leaves it without any
            // setter called.
            CFDI.src.Complementos.InteresesHipotecarios.InteresesHipotecarios interesesHipotecarios = new CFDI.src.Complementos.InteresesHipotecarios.InteresesHipotecarios();
            try
            {
                // Each item is cast to XmlElement. Any other node kind in the list throws
                // InvalidCastException, which the catch below logs.
                foreach (XmlElement node in xIntereses)
                {
                    string version = "";
                    version = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_Version);
                    string creditoDeInstFinanc = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_CreditoDeInstFinanc);
                    double saldoInsoluto = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_SaldoInsoluto);
                    double propDeducDelCredit = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_PropDeducDelCredit);
                    double montTotIntNominalesDev = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontTotIntNominalesDev);
                    double montTotIntNominalesDevYPag = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontTotIntNominalesDevYPag);
                    double montTotIntRealPagDeduc = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontTotIntRealPagDeduc);
                    string numContrato = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_NumContrato);

                    interesesHipotecarios.setVersion(version);
                    interesesHipotecarios.setCreditoDeInstFinanc(creditoDeInstFinanc);
                    interesesHipotecarios.setSaldoInsoluto(saldoInsoluto);
                    interesesHipotecarios.setPropDeducDelCredit(propDeducDelCredit);
                    interesesHipotecarios.setMontTotIntNominalesDev(montTotIntNominalesDev);
                    interesesHipotecarios.setMontTotIntNominalesDevYPag(montTotIntNominalesDevYPag);
                    interesesHipotecarios.setMontTotIntRealPagDeduc(montTotIntRealPagDeduc);
                    interesesHipotecarios.setNumContrato(numContrato);
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. The only trace of a failed mapping is this log
                // entry, written with TipoLog.LOG_INFO.
                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + " Complemento | " + CFDIIOConstants.C_INTERESESHIPOTECARIOS + " | " + ex.Message, TipoLog.LOG_INFO);
            }

            return interesesHipotecarios;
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
                // Nulling the field after disposing makes repeated Dispose calls harmless.
                if (_intereses != null) ((IDisposable)_intereses).Dispose();
                _intereses = null;
            }
        }
    }
}
