using System.Xml.Schema;
using API.CFDI.src.Retenciones;
using System.Xml.Serialization;
using System.Threading.Tasks;

namespace CFDI.src.Complementos.IO
{
    /// <summary>
    /// Interfaz para deserializar a un objeto de CFDI
    /// </summary>
    public interface IDeserializaCFDIFactory
    {
        /// <summary>
        /// Método para obtener el factory con el objeto correcto para la respectiva versión del CFDI
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        Comprobante selectTypeOfCFDI(string xml);
        /// <summary>
        /// Método para obtener el factory con el objeto correcto para la respectiva versión del CFDI
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        Task<Comprobante> selectTypeOfCFDIAsync(string xml);
        /// <summary>
        /// Método para obtener el factory con el objeto de Retenciones
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        Retencion selectTypeOfRetencion(string xml);
        /// <summary>
        /// Método para identificar que el objeto es un CFDI
        /// </summary>
        /// <returns></returns>
        bool isComprobante();
        /// <summary>
        /// Método para identificar que el objeto es una Retencion
        /// </summary>
        /// <returns></returns>
        bool isRetencion();
    }
}
