namespace Negocio.src.Servicio.Auth.ISO
{
    /// <summary>
    /// Encapsula los datos de autenticación mediante erl token JWT (JSON Web Tokens)
    /// </summary>
    public interface IMeISOService
    {
        /// <summary>
        /// Realiza la solicitud para obtener los datos de usuario para su identificación y generación
        /// del token Web JWT
        /// </summary>
        void solicitar();

        /// <summary>
        /// Obtiene el identificador del usuario que realizará las operaciones en la api
        /// </summary>
        /// <returns>El identificador del usuario que realizará las operaciones en la api</returns>
        string getUsuario();
    }
}
