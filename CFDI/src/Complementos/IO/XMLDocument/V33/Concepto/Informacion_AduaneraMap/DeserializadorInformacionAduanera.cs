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
        /// Holds the last record built; it is cleared before each node, so a failed parse returns
        /// null.
        /// </summary>
        private InformacionAduanera _informacionAduanera;

        /// <summary>
        /// Each node is added in document order; a node that fails to parse is not added.
        /// </summary>
        public void nodoInformacionAduaneras(XmlNodeList nodoInformacionAduaneras, CFDI.src.Concepto concepto)
        {
            foreach (XmlNode Node in nodoInformacionAduaneras)
            {
                InformacionAduanera informacionAduanera = deserializar(Node);
                if (informacionAduanera != null)
                    concepto.addInformacionAduanera(informacionAduanera);
            }
        }

        public InformacionAduanera deserializar(XmlNode XInformacionAduanera)
        {
            try
            {
                _informacionAduanera = null;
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
