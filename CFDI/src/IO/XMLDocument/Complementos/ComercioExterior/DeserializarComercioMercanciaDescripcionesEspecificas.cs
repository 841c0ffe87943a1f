using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;
using CFDI.src.Complementos.Comercio_Exterior;

namespace CFDI.src.IO.XMLDocument.Complementos.ComercioExterior
{
    public class DeserializarComercioMercanciaDescripcionesEspecificas
    {
        /// <summary>
        /// Metodo que deserializa las descripciones Especificas del Nodo de 
        /// Mercancia para Comercio Exterior
        /// </summary>
        /// <param name="nodoDescripciones"></param>
        /// <param name="mercancia"></param>
        /// <returns></returns>
        public ComercioDescripcionesEspecificas nodeDescripcion(XmlNodeList nodoDescripciones, Mercancia mercancia) {
            // Returns only the last description added. All of them are already attached to
            // mercancia through addDescripcionesEspecificas.
            ComercioDescripcionesEspecificas comercioDescripcionesEspecificas = null;
            try
            {

                //Declaracion de Variables
                string marca = "";
                string modelo = "";
                string subModelo = "";
                string numeroSerie = "";

                //Recorremos el Nodo
                foreach (XmlElement nodo in nodoDescripciones) {
                    //Obtenemos los Atributos del Nodo
                    marca = XMLDocumentUtil.isAttributeRequired(nodo, "Marca");
                    modelo = XMLDocumentUtil.isAttributeOptional(nodo, "Modelo");
                    subModelo = XMLDocumentUtil.isAttributeOptional(nodo, "SubModelo");
                    numeroSerie = XMLDocumentUtil.isAttributeOptional(nodo, "NumeroSerie");

                    //Instanciamos Nuevo objeto | Comercio Descripciones Especificas
                    comercioDescripcionesEspecificas = new ComercioDescripcionesEspecificas();
                    comercioDescripcionesEspecificas.setMarca(marca);
                    comercioDescripcionesEspecificas.setModelo(modelo);
                    comercioDescripcionesEspecificas.setSubModelo(subModelo);
                    comercioDescripcionesEspecificas.setNumeroSerie(numeroSerie);

                    //Se agrega el elemento a el array de Mercancia por descripciones Especificas
                    mercancia.addDescripcionesEspecificas(comercioDescripcionesEspecificas);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Descripciones especificas  comercio exterior| " + e.Message, TipoLog.LOG_INFO);
            }
            // Null when the list is empty or the first node failed.
            return comercioDescripcionesEspecificas;
        }
    }
}
