using System;
using System.Xml;
using CFDI.src.Utils;
namespace CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.ParteMap
{
    /// <summary>
    /// Metodo utilizado para deserializar el nodo parte
    /// que es hijo del nodo concepto en su estructura
    /// requiere de InformacionAduanera que es un nodo optional,
    /// pero puede pasar a ser requerido.
    /// </summary>
    /// <version>v3.3</version>
    public class DeserializadorParte : IDisposable
    {
        /// <summary>
        /// This list is replaced for each Parte, so Dispose releases only the last one.
        /// </summary>
        private XmlNodeList _nodoInformacionAduanera = null;

        /// <summary>
        /// Metodo utilizado para obtener el nodo parte se obtiene los hijos
        /// del nodo xmlNodoConcepto(gracias al acceso a la información estructurada
        /// se obtiene el nodo Parte. Parte es un nodo opcional del Concepto,
        /// por ende si la lista no trae ningun nodo Parte no se hace nada).
        /// </summary>
        /// <param name="nodoPartes">recibe el nodo parte y que se visitara para obtener sus atributos</param>
        /// <param name="concepto"> concepto del cfdi al que se agregan las partes</param>
        public void nodoPartes(XmlNodeList nodoPartes, CFDI.src.Concepto concepto)
        {
            // The list comes from a descendant search, so it holds every Parte under the Concepto.
            // Each one that reads without error is added to the parent as a Concepto, in document
            // order; one that fails to read is skipped.
            XmlNodeList nodoParte = null;
            foreach (XmlNode xNodoParte in nodoPartes)
            {
                //Obtenemos los nodos hijos del nodo parte
                nodoParte = xNodoParte.SelectNodes("."); //Operador XPath

                //Creamos un objeto parte y deserializamos el nodo
                CFDI.src.Concepto parte = deserializador(xNodoParte);
                if (parte == null)
                {
                    continue;
                }

                //deserializamos los elementos hijos del nodo parte
                deserializarElementosParte(nodoParte, parte);

                concepto.addParte(parte);
            }
        }

        private CFDI.src.Concepto parte;

        /// <summary>
        /// Metodo utilizado para deserializar el nodo parte que almacena la informacion no listada abajo.
        /// Se lee directamente los atributos del nodo donde dicho atributos se usaran para deserializar
        /// el nodo parte. Se usa el deserializado concepto para instanciar un objeto de tipo concepto(que hace las veces de parte)
        /// y seteamos el valor en los atributos de concepto.
        /// </summary>
        /// <param name="xNodoParte">recibe el nodo parte para deserializar sus atributos</param>
        /// <returns>parte con los datos deserializados</returns>
        public CFDI.src.Concepto deserializador(XmlNode xNodoParte)
        {
            try
            {
                parte = null;
                // Defaults apply to any value that is not read. Descuento is never read from the
                // node, so it is always set as 0.
                String NumeroIdentificacion = "";
                String unidad = "";
                double descuento = 0;
                double valorUnitario = 0;
                double importe = 0;
                double cantidad = 0;
                String claveProductoServicio = "";
                String descripcion = "";

                claveProductoServicio = XMLDocumentUtil.isAttributeRequired(xNodoParte, "ClaveProdServ");
                cantidad = XMLDocumentUtil.isAttributeRequiredDouble(xNodoParte, "Cantidad");
                unidad = XMLDocumentUtil.isAttributeOptional(xNodoParte, "Unidad");
                descripcion = XMLDocumentUtil.isAttributeRequired(xNodoParte, "Descripcion");
                // Unlike on Concepto, ValorUnitario and Importe are optional on Parte and are read
                // with the optional helpers.
                valorUnitario = XMLDocumentUtil.isAttributeOptionalDouble(xNodoParte, "ValorUnitario");
                importe = XMLDocumentUtil.isAttributeOptionalDouble(xNodoParte, "Importe");
                NumeroIdentificacion = XMLDocumentUtil.isAttributeOptional(xNodoParte, "NoIdentificacion");
                parte = new CFDI.src.Concepto(cantidad, valorUnitario, descripcion, unidad);
                parte.setNumeroIdentificacion(NumeroIdentificacion);
                parte.setImporte(importe);
                parte.setDescuento(descuento);
                parte.setClaveProductoServicio(claveProductoServicio);
                
            }
            catch (Exception e)
            {
                // The error is logged, not rethrown. parte was cleared above, so null is returned
                // and nodoPartes skips this node.
                Common.Loggin.LoggerService.LogError("Error en Deserializar Conceptos | Parte | V33 | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return parte;
        }
        
        /// <summary>
        /// Método que deserializa el nodo parte
        /// Aqui se deserializan los nodos hijos de
        /// parte  
        /// </summary>
        /// <param name="XmlNodoParte"> lista de los nodos de parte y sus hijos </param>
        /// <param name="parte"> el objeto parte donde se guardaran los nodos hijos de parte</param>
        public void deserializarElementosParte(XmlNodeList XmlNodoParte, CFDI.src.Concepto parte)
        {
            try
            {
                // The search runs under this Parte element only, so any customs data found is
                // attached to the Parte and not to the parent concepto.
                _nodoInformacionAduanera = ((XmlElement)XmlNodoParte[0]).GetElementsByTagName("InformacionAduanera", "http://www.sat.gob.mx/cfd/3");
                if (_nodoInformacionAduanera.Count > 0)
                {
                    Complementos.IO.XMLDocument.V33.Concepto.Informacion_AduaneraMap.DeserializadorInformacionAduanera DInformacionAduanera = new Complementos.IO.XMLDocument.V33.Concepto.Informacion_AduaneraMap.DeserializadorInformacionAduanera();
                    DInformacionAduanera.nodoInformacionAduaneras(_nodoInformacionAduanera, parte);
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so nodoPartes still adds the Parte without
                // its customs data.
                Common.Loggin.LoggerService.LogError("Error en Deserializar Impuestos | V33" + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoInformacionAduanera != null)
                {
                    ((IDisposable)_nodoInformacionAduanera).Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }    
}
