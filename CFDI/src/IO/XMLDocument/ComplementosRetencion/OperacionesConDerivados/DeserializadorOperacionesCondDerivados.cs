/*
 * Reads the OperacionesConDerivados complement of a withholding document into one result object,
 * and logs failures instead of throwing them. The caller passes the matched node list to
 * mapOperacionesConDerivados and always gets an object back. Dispose releases the single node-list
 * field.
 */
using CFDI.src.Complementos.OperacionesConDerivados;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Constants;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.OperacionesConDerivados
{
    /// <summary>
    /// Maps the OperacionesConDerivados complement, which has only Version, MontGanAcum and
    /// MontPerdDed, onto one object.
    /// </summary>
    public class DeserializadorOperacionesCondDerivados : IDisposable
    {
        private XmlNodeList _operacionesconderivados = null;
        public CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados mapOperacionesConDerivados(XmlNodeList xOperaciones)
        {
            // Created before the try, so the method never returns null, even when the first node
            // fails.
            CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados operacionesConDerivados = new CFDI.src.Complementos.OperacionesConDerivados.OperacionesConDerivados();
            try
            {
                // Several nodes overwrite each other and the last one wins. An empty list returns
                // the object with no setter called.
                foreach (XmlElement node in xOperaciones)
                {
                    // Reaching here means the node was an XmlElement. Any other node type throws
                    // at the foreach cast, which ends the loop and keeps the values from earlier
                    // nodes.
                    string version = "";
                    version = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_Version);
                    double montGanAcum = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontGanAcum);
                    double montPerdDed = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MontPerdDed);

                    // All three reads finish before any setter runs. A node whose double fails to
                    // parse therefore leaves the previous node's values intact rather than a mix
                    // of the two.
                    operacionesConDerivados.setVersion(version);
                    operacionesConDerivados.setMontGanAcum(montGanAcum);
                    operacionesConDerivados.setMontPerdDed(montPerdDed);
                }
            }
            catch (Exception ex)
            {
                // Logged at the LOG_INFO level, with the exception message appended.
                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + " Complemento | " + CFDIIOConstants.C_OPERACIONESCONDERIVADOS + " | " + ex.Message, TipoLog.LOG_INFO);
            }

            return operacionesConDerivados;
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
                // Nulling the field makes a repeated Dispose call a no-op.
                if (_operacionesconderivados != null) ((IDisposable)_operacionesconderivados).Dispose();
                _operacionesconderivados = null;
            }
        }
    }
}
