/*
 * Carries an access token and refresh token, their creation and expiry times and an authentication
 * id. Segundos defaults to 1800.
 */
using System;

namespace Negocio.src.Models.Auth
{
    public class TokensModel
    {
        public string Token { get; set; }
        public string TokenRefresh { get; set; }
        public int? Segundos { get; set; } = 1800;
        public DateTime FechaCreacion { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public int IdAutenticacion { get; set; }
    }
}
