/*
 * Reads fiscal-legend XML nodes into Leyenda objects and appends them to a LeyendasFiscales
 * collection. nodeLeyenda walks the node list in document order and hands each node to
 * deserializar. deserializar reads one required attribute, textoLeyenda, and two optional ones,
 * disposicionFiscal and norma, through XMLDocumentUtil, then builds the Leyenda. A read that
 * throws is logged, and deserializar then returns null.
 */
using CFDI.src.Utils;
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Complementos.LeyendasFiscales;

namespace CFDI.src.IO.XMLDocument.Complementos.LeyendasFiscalesMap
{
    public class DeserializadorLeyenda
    {
        private DeserializadorLeyenda _mapLeyenda = null;

        public void nodeLeyenda(XmlNodeList nodoLeyenda, CFDI.src.Complementos.LeyendasFiscales.LeyendasFiscales leyendaFiscales)
        {
            foreach (XmlNode nodo in nodoLeyenda)
            {
                Leyenda leyenda = deserializar(nodo);
                leyendaFiscales.addLeyendas(leyenda);
            }
        }
        
        public Leyenda deserializar(XmlNode xLeyendasFiscales)
        {
            Leyenda leyendaFiscales = null;

            try
            {
                string textoLeyenda = XMLDocumentUtil.isAttributeRequired(xLeyendasFiscales, "textoLeyenda");

                string disposicionFiscal = XMLDocumentUtil.isAttributeOptional(xLeyendasFiscales, "disposicionFiscal");

                string norma = XMLDocumentUtil.isAttributeOptional(xLeyendasFiscales, "norma");
                
                // The Leyenda is created only after all three reads succeed, so a failed read
                // never leaves a partly filled object behind.
                leyendaFiscales= new Leyenda();
                leyendaFiscales.setdisposicionFiscal(disposicionFiscal);
                leyendaFiscales.setNorma(norma);
                leyendaFiscales.setTextoLeyenda(textoLeyenda);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | LeyendasFiscales | " + e.Message, TipoLog.LOG_INFO);
            }

            return leyendaFiscales;
        }
    }
}
