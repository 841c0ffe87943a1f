using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Auth
{
    /// <summary>
    /// Access and refresh token of a sign-in (table Tokens); both are kept encrypted.
    /// </summary>
    [Table("Tokens")]
    public class Tokens
    {
        [Key]
        public int IdToken { get; set; }
        public string Token { get; set; }
        public string TokenRefresh { get; set; }
        public DateTime FechaCreacion { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public int IdAutenticacion { get; set; }
    }
}
