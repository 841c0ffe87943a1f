/*
 * Pairs a user given as an RFC value with a password string.
 */
using Common.src.Model.Catalogos;

namespace Negocio.src.Models.Auth
{
    public class Credenciales
    {
        public RFC Usuario { get; set; }
        public string Password { get; set; }
    }
}
