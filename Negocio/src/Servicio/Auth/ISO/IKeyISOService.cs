namespace Negocio.src.Servicio.Auth.ISO
{
    /// <summary>
    /// Interfaz que determina las operaciones requeridas para generar la Key (Clave) de Autenticación para el acceso
    /// a de todas operaciones de la API.
    /// </summary>
    public interface IKeyISOService
    {
        /// <summary>
        /// Envía la solicitud para la obtención de los datos necesarios para la generación de la Key de la API
        /// </summary>
        void solicitar();

        /// <summary>
        /// Obtiene el identificador de la Key de la API
        /// </summary>
        /// <returns>El identificador de la Key de la API</returns>
        string getId();
        /// <summary>
        /// Obtiene la Key de la API que permite el acceso al resto de operaciones del Sistema
        /// </summary>
        /// <returns>La Key de la API que permite el acceso al resto de operaciones del Sistema</returns>
        string getKey();
    }
}
