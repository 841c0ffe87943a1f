/*
 * Maps a non-business trust retention complement from XML into a FideicomisoNoEmpresarial object.
 * mapFideicomisoNoEmpresarial takes the version from the top-level elements and then calls
 * deserializarElementosFideicomisoNoEmpresarial. That method searches the first element for the
 * IngresosOEntradas, DeduccOSalidas and RetEfectFideicomiso children in the trust namespace. Each
 * child that is found goes to its own deserializer, and the returned object is stored on the
 * matching property. Both methods log exceptions instead of throwing, so a partly mapped object
 * can be returned, and the three found node lists are kept in fields for Dispose.
 */
using CFDI.src.Complementos.FideicomisoNoEmpresarial;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.FideicomisoNoEmpresarial
{
    public class DeserializadorFideicomisoNoEmpresarial: IDisposable
    {
        XmlNodeList _leyenda = null;
        DeserializadorDeduccOSalidas _mapDeduccOSalidas = null;

        public CFDI.src.Complementos.FideicomisoNoEmpresarial.FideicomisoNoEmpresarial mapFideicomisoNoEmpresarial(XmlNodeList xLeyendasFiscales)
        {
            CFDI.src.Complementos.FideicomisoNoEmpresarial.FideicomisoNoEmpresarial fideicomisoNoEmpresarial = new CFDI.src.Complementos.FideicomisoNoEmpresarial.FideicomisoNoEmpresarial();

            try
            {
                foreach (XmlElement item in xLeyendasFiscales)
                {
                    String sVersion = "";
                    sVersion = XMLDocumentUtil.isAttributeOptional(item, "Version");

                    // A new object is made for each element, so only the last element's version is
                    // kept, and that object is the one that gets the children.
                    fideicomisoNoEmpresarial = new CFDI.src.Complementos.FideicomisoNoEmpresarial.FideicomisoNoEmpresarial();
                    fideicomisoNoEmpresarial.setVersion(sVersion);
                }
                deserializarElementosFideicomisoNoEmpresarial(xLeyendasFiscales, fideicomisoNoEmpresarial);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | FideicomisoNoEmpresarial        | " + ex.Message, TipoLog.LOG_INFO);
            }

            return fideicomisoNoEmpresarial;
        }

        XmlNodeList _nodoIngresosOEntradas = null;
        XmlNodeList _nodoDeduccOSalidas = null;
        XmlNodeList _nodoRetEfectFideicomiso = null;



        /// <summary>
        /// Only xDividendos[0] is searched, at any depth, by local name and namespace URI. An empty
        /// list makes the indexer yield null, the search throws, and the catch logs it, leaving the
        /// object without children.
        /// </summary>
        public void deserializarElementosFideicomisoNoEmpresarial(XmlNodeList xDividendos, CFDI.src.Complementos.FideicomisoNoEmpresarial.FideicomisoNoEmpresarial fideicomisoNoEmpresarial)
        {
            try
            {
                _nodoIngresosOEntradas = ((XmlElement)xDividendos[0]).GetElementsByTagName("IngresosOEntradas", "http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial");
                _nodoDeduccOSalidas = ((XmlElement)xDividendos[0]).GetElementsByTagName("DeduccOSalidas", "http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial");
                _nodoRetEfectFideicomiso = ((XmlElement)xDividendos[0]).GetElementsByTagName("RetEfectFideicomiso", "http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial");


                if (_nodoIngresosOEntradas.Count > 0)
                {
                    DeserializadorIngresosOEntradas deserializadorIngresosOEntradas = new DeserializadorIngresosOEntradas();
                    // Only the first match is deserialized, so further IngresosOEntradas elements
                    // are ignored. The same holds for the other two children.
                    fideicomisoNoEmpresarial.IngresosOEntradas = deserializadorIngresosOEntradas.deserializar(_nodoIngresosOEntradas[0]);
                }

                if (_nodoDeduccOSalidas.Count > 0)
                {
                    DeserializadorDeduccOSalidas deserializadorDeduccOSalidas = new DeserializadorDeduccOSalidas();
                    fideicomisoNoEmpresarial.DeduccOSalidas = deserializadorDeduccOSalidas.deserializar(_nodoDeduccOSalidas[0]);
                }

                if (_nodoRetEfectFideicomiso.Count > 0)
                {
                    DeserializadorRetEfectFideicomiso deserializadorRetEfectFideicomiso = new DeserializadorRetEfectFideicomiso();
                    fideicomisoNoEmpresarial.RetEfectFideicomiso = deserializadorRetEfectFideicomiso.deserializar(_nodoRetEfectFideicomiso[0]);
                }
            }
            catch (Exception ex)
            {
                // A failure in one child stops the children after it, but properties already
                // assigned stay set.
                LoggerService.LogError("Error en Deserializar FideicomisoNoEmpresarial | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the DeduccOSalidas and IngresosOEntradas lists are released and cleared
                // here.
                if (_nodoDeduccOSalidas != null)
                    ((IDisposable)_nodoDeduccOSalidas).Dispose();
                _nodoDeduccOSalidas = null;

                if (_nodoIngresosOEntradas != null)
                    ((IDisposable)_nodoIngresosOEntradas).Dispose();
                _nodoIngresosOEntradas = null;

            }
        }
    }
}
