/*
 * Maps a dividends retention complement from XML into a Dividendos object. mapDividendos takes the
 * version from the top-level elements and then passes the list to deserializarElementosDividendos.
 * That method searches the first element for DividOUtil and Remanente children in the dividends
 * namespace. DividOUtil handling goes to DeserializadorDividOUtil, while each Remanente becomes a
 * Remanente object that carries its ProporcionRem. Both steps log exceptions instead of throwing
 * them, and Dispose releases the two node lists that the second step caches in fields.
 */
using CFDI.src.Complementos.Dividendos;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.Dividendos
{
    public class DeserializadorDividendos: IDisposable
    {
        XmlNodeList _leyenda = null;
        DeserializadorDividOUtil _mapDividOUtil = null;

        public CFDI.src.Complementos.Dividendos.Dividendos mapDividendos(XmlNodeList xLeyendasFiscales)
        {
            CFDI.src.Complementos.Dividendos.Dividendos dividendos = new CFDI.src.Complementos.Dividendos.Dividendos();

            try
            {
                foreach (XmlElement item in xLeyendasFiscales)
                {
                    String sVersion = "";
                    sVersion = XMLDocumentUtil.isAttributeOptional(item, "Version");

                    // A new object is created for each element, so only the last element's version
                    // survives, and that is the object that receives the children.
                    dividendos = new CFDI.src.Complementos.Dividendos.Dividendos();
                    dividendos.setVersion(sVersion);
                }
                deserializarElementosDividendos(xLeyendasFiscales, dividendos);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Dividendos        | " + ex.Message, TipoLog.LOG_INFO);
            }

            return dividendos;
        }

        XmlNodeList _nodoDividOUtil = null;
        XmlNodeList _nodoRemanente = null;



        /// <summary>
        /// Only the first element of the list is searched, and GetElementsByTagName matches
        /// descendants at any depth by local name and namespace URI. With an empty list the indexer
        /// yields null, the search throws, and the catch below logs it.
        /// </summary>
        public void deserializarElementosDividendos(XmlNodeList xDividendos, CFDI.src.Complementos.Dividendos.Dividendos dividendos)
        {
            try
            {
                _nodoDividOUtil = ((XmlElement)xDividendos[0]).GetElementsByTagName("DividOUtil", "http://www.sat.gob.mx/esquemas/retencionpago/1/dividendos");
                _nodoRemanente = ((XmlElement)xDividendos[0]).GetElementsByTagName("Remanente", "http://www.sat.gob.mx/esquemas/retencionpago/1/dividendos");


                if (_nodoDividOUtil.Count > 0)
                {
                    DeserializadorDividOUtil deserializadorDividOUtil = new DeserializadorDividOUtil();
                    // The whole DividOUtil node list is passed along with the target object. The
                    // helper returns nothing, so any result reaches the caller only through the
                    // object passed in.
                    deserializadorDividOUtil.nodeDividOUtil(_nodoDividOUtil, dividendos);
                }

                if (_nodoRemanente.Count > 0)
                {

                    foreach (XmlElement item in _nodoRemanente)
                    {
                        double dProporcionRem = XMLDocumentUtil.isAttributeOptionalDouble(item, "ProporcionRem");

                        CFDI.src.Complementos.Dividendos.Remanente _remanente = new CFDI.src.Complementos.Dividendos.Remanente();

                        _remanente.setProporcionRem(dProporcionRem);

                        // setRemanente is called once for each Remanente element found, each time
                        // with a new object.
                        dividendos.setRemanente(_remanente);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Dividendos | " + ex.Message, TipoLog.LOG_INFO);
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
                if (_nodoDividOUtil != null)
                    ((IDisposable)_nodoDividOUtil).Dispose();
                _nodoDividOUtil = null;

                if (_nodoRemanente != null)
                    ((IDisposable)_nodoRemanente).Dispose();
                _nodoRemanente = null;

            }
        }
    }
}
