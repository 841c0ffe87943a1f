using System.Collections.Generic;

namespace WSDescargaMasivaSAT.src.Impl.Contractos
{
    /// <summary>
    /// Resultado de la autenticación: el token que llevan las demás peticiones.
    /// </summary>
    public interface IAutenticacion
    {
        string getToken();
    }

    /// <summary>
    /// Resultado de una solicitud de descarga.
    /// </summary>
    public interface ISolicitudDescarga
    {
        string getIDSolicitud();
    }

    /// <summary>
    /// Resultado de verificar una solicitud.
    /// </summary>
    public interface IVerificarSolicitud<TMeta, TEstatus>
    {
        TMeta getStatus();
        bool isTerminada();
        bool isFallo();
        bool isCompletado();
        TEstatus getCodigoEstatus();
        string getEstadoSolicitud();
        string getCodigoEstadoSolicitud();
        string getNumeroCFDI();
        string getMensaje();
        List<string> getListaFolios();
    }

    /// <summary>
    /// Resultado de la descarga de un paquete.
    /// </summary>
    public interface IDescargaMasiva
    {
        /// <summary>
        /// Los bytes del ZIP del paquete (el base64 que entrega el servicio, ya decodificado), o
        /// null cuando el servicio no lo entregó.
        /// </summary>
        byte[] getIdPaqueteFromBase64String();
    }
}
