using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Informacion_AduaneraMap
{
    public class DeserializadorInformacionAduanera
    {

        /// <summary>
        /// Holds the last record built, so a failed parse returns the previous node's record, or
        /// null when none has succeeded yet.
        /// </summary>
        private InformacionAduanera _informacionAduanera;

        /// <summary>
        /// Each node is added in document order; a node that fails to parse is still passed to
        /// addInformacionAduanera as the stale or null result.
        /// </summary>
        public void nodoInformacionAduaneras(XmlNodeList nodoInformacionAduaneras, CFDI.src.Concepto concepto)
        {
            foreach (XmlNode Node in nodoInformacionAduaneras)
            {
                InformacionAduanera informacionAduanera = deserializar(Node);
                concepto.addInformacionAduanera(informacionAduanera);
            }
        }

        public InformacionAduanera deserializar(XmlNode XInformacionAduanera)
        {
            try
            {
                string NumeroPedimento = XMLDocumentUtil.isAttributeRequired(XInformacionAduanera, "NumeroPedimento");
                _informacionAduanera = new InformacionAduanera(NumeroPedimento);
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so one bad node never stops the remaining
                // nodes.
                LoggerService.LogError("Error en Deserializar Conceptos | InformaciónAduanera | V33 | " + e.Message, TipoLog.LOG_INFO);
            }
            return _informacionAduanera;
        }
    }
}
