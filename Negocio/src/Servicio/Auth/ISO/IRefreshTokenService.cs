namespace Negocio.src.Servicio.Auth.ISO
{
    /// <summary>
    /// Interfaz que determina las operaciones responsable de Actualizar el token de autenticación
    /// para la obtención de permisos de acceso a las operaciones de la Api.
    /// </summary>
    public interface IRefreshTokenService
    {
        /// <summary>
        /// Realiza la actualización del Token de Acceso
        /// </summary>
        string actualizarToken();
    }
}
