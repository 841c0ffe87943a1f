/*
 * Reads the attributes of a trust-leasing retention complement from XML elements into one
 * complement object. mapArrendamientoenfideicomiso walks the given node list and reads the version
 * and description as strings and six amounts as doubles through XMLDocumentUtil helpers. It writes
 * them into the single object it returns. Exceptions are logged instead of thrown, so callers get
 * an object back even when it is only partly filled. Dispose follows the standard disposable
 * pattern over one cached node list field.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.ArrendamientoEnFideicomiso
{
    public class DeserializadorArrendamientoEnFideicomiso : IDisposable
    {
        XmlNodeList _arrendamientoEnFideicomiso = null;

        /// <summary>
        /// Every element in the list writes into the same object, so when there are several
        /// elements the last one's values overwrite the earlier ones. With an empty list the object
        /// comes back with its default values.
        /// </summary>
        public CFDI.src.Complementos.ArrendamientoEnFideicomiso.ArrendamientoEnFideicomiso mapArrendamientoenfideicomiso(XmlNodeList xIntereses)
        {
            CFDI.src.Complementos.ArrendamientoEnFideicomiso.ArrendamientoEnFideicomiso arrendamientoEnFideicomiso = new CFDI.src.Complementos.ArrendamientoEnFideicomiso.ArrendamientoEnFideicomiso();

            try
            {
                foreach (XmlElement element in xIntereses)
                {
                    String sVersion = "",
                        sDescrMontOtrosConceptDistr;

                    double dPagProvEfecPorFiduc,
                        dRendimFideicom,
                        dDeduccCorresp,
                        dMontTotRet,
                        dMontResFiscDistFibras,
                        dMontOtrosConceptDistr;

                    // Attributes are read through the optional helpers, so an element that lacks
                    // one does not stop the mapping. What a missing attribute yields depends on
                    // those helpers.
                    sVersion = XMLDocumentUtil.isAttributeOptional(element, "Version");
                    dPagProvEfecPorFiduc = XMLDocumentUtil.isAttributeOptionalDouble(element, "PagProvEfecPorFiduc");
                    dRendimFideicom = XMLDocumentUtil.isAttributeOptionalDouble(element, "RendimFideicom");
                    dDeduccCorresp = XMLDocumentUtil.isAttributeOptionalDouble(element, "DeduccCorresp");
                    dMontTotRet = XMLDocumentUtil.isAttributeOptionalDouble(element, "MontTotRet");
                    dMontResFiscDistFibras = XMLDocumentUtil.isAttributeOptionalDouble(element, "MontResFiscDistFibras");
                    dMontOtrosConceptDistr = XMLDocumentUtil.isAttributeOptionalDouble(element, "MontOtrosConceptDistr");
                    sDescrMontOtrosConceptDistr = XMLDocumentUtil.isAttributeOptional(element, "DescrMontOtrosConceptDistr");

                    arrendamientoEnFideicomiso.setVersion(sVersion);
                    arrendamientoEnFideicomiso.setDescrMontOtrosConceptDistr(sDescrMontOtrosConceptDistr);
                    arrendamientoEnFideicomiso.setDeduccCorresp(dDeduccCorresp);
                    arrendamientoEnFideicomiso.setMontOtrosConceptDistr(dMontOtrosConceptDistr);
                    arrendamientoEnFideicomiso.setMontResFiscDistFibras(dMontResFiscDistFibras);
                    arrendamientoEnFideicomiso.setMontTotRet(dMontTotRet);
                    arrendamientoEnFideicomiso.setRendimFideicom(dRendimFideicom);
                    arrendamientoEnFideicomiso.setPagProvEfecPorFiduc(dPagProvEfecPorFiduc);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the info log type and swallowed, and the object filled
                // so far is still returned below.
                LoggerService.LogError("Error en Deserializar Complemento | ArrendamientoEnFideicomiso | " + ex.Message, TipoLog.LOG_INFO);
            }

            return arrendamientoEnFideicomiso;
        }

        public void Dispose()
        {
            // Managed cleanup runs through the virtual overload, and then finalization is skipped
            // for this instance.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_arrendamientoEnFideicomiso != null)
                    ((IDisposable)_arrendamientoEnFideicomiso).Dispose();
                _arrendamientoEnFideicomiso = null;
            }
        }
    }
}
