using System;
using System.Threading.Tasks;
using System.Xml.Serialization;
using API.CFDI.src.Retenciones;

namespace CFDI.src.Complementos.IO
{
    /// <summary>
    /// Interfaz para deserializar a un objeto CFDI
    /// </summary>
    public interface IDeserializadorXML : IDisposable
    {
        /// <summary>
        /// Método para deserializar el objeto desde la interfaz IDeserializaCFDIFactory
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="comprobante"></param>
        /// <returns></returns>
        Comprobante deserializar(string xml, Comprobante comprobante);
        /// <summary>
        /// Método para deserializar el objeto Retencion
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="retencion"></param>
        /// <returns></returns>
        Retencion deserializarRetencion(string xml, Retencion retencion);
        /// <summary>
        /// Método asíncrono para decerializar a un objeto Comprobante
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="comprobante"></param>
        /// <returns></returns>
        Task<Comprobante> deserializarAsync(string xml, Comprobante comprobante);
        /// <summary>
        /// Método asíncrono para deserializar a un objeto Retención
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="retencion"></param>
        /// <returns></returns>
        Task<Retencion> deserializarAsync(string xml, Retencion retencion);
    }
}
