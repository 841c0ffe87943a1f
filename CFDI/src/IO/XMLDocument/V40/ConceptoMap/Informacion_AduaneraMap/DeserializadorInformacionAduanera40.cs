using System;
using System.Xml;
using Common.Loggin;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.Informacion_AduaneraMap;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.Informacion_AduaneraMap
{
    /// <summary>
    /// Reads InformacionAduanera nodes of a Concepto and attaches one InformacionAduanera per node
    /// to that Concepto.
    /// </summary>
    public class DeserializadorInformacionAduanera40
    {
        /// <summary>
        /// Holds the last result built. On a failed parse null is returned.
        /// </summary>
        InformacionAduanera _informacionAduanera;

        /// <summary>
        /// Metodo para extraer los nodeos de InformaciónAduanera
        /// </summary>
        /// <param name="nodoInformacionAduaneras"></param>
        /// <param name="concepto"></param>
        public void nodoInformacionAduaneras(XmlNodeList nodoInformacionAduaneras, Concepto concepto)
        {
            foreach (XmlNode nodo in nodoInformacionAduaneras)
            {
                // The result is null when the node fails; such a node is not added.
                InformacionAduanera inAduanera = deserializar(nodo);
                if (inAduanera != null)
                    concepto.addInformacionAduanera(inAduanera);
            }
        }

        /// <summary>
        /// Metodos para extraer los atributos de los nodos que integran a Información aduanera
        /// </summary>
        /// <param name="XInformacionAduanera"></param>
        /// <returns></returns>
        public InformacionAduanera deserializar(XmlNode XInformacionAduanera)
        {
            try
            {
                // NumeroPedimento is required. A failure here is logged, not thrown.
                String numeroPedimento = XMLDocumentUtil.isAttributeRequired(XInformacionAduanera, "NumeroPedimento");
                this._informacionAduanera = new InformacionAduanera(numeroPedimento);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Conceptos | InformaciónAduanera | V40 | " + e.Message);
                this._informacionAduanera = null;
            }
            return _informacionAduanera;
        }
    }
}
