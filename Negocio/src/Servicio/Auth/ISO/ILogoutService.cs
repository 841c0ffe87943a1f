namespace Negocio.src.Servicio.Auth.ISO
{
    /// <summary>
    /// Interfaz que determina las operaciones que responsables de terminar la sesion del usuario, 
    /// destruyendo los datos del token
    /// </summary>
    public interface ILogoutService
    {
        /// <summary>
        /// Termina la sesion del usuario
        /// </summary>
        void logout();
    }
}
