using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador.CuentaPredialDeserializador
{
    /// <summary>
    /// Evalua el DOM en la parte de CuentaPredial
    /// </summary>
    public class ConversorCuentaPredialDeserializador
    {
        /// <summary>
        /// Retorna el objeto CuentaPredial, ya que esta solo retorna el numero. se obtiene con el atributo "numero".
        /// </summary>
        /// <returns>Retorna el objeto de cuenta predial.</returns>
        public CuentaPredial deserializadorr(XmlNodeList XComprobante)
        {
            // Null is returned if the list is empty or the first node lacks numero.
            CuentaPredial cuentaPredial = null;

            try
            {
                // Only the first node in the list is read; any further nodes are ignored.
                string numero = XMLDocumentUtil.isAttributeRequired(XComprobante.Item(0), "numero");
                cuentaPredial = new CuentaPredial(numero);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar Comprobantes  | Concepto | CuentaPredial | V32 | " + e.Message , Common.src.Enum.TipoLog.LOG_INFO);
            }

            return cuentaPredial;
        }
    }
}
