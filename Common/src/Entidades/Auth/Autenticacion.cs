using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Auth
{
    /// <summary>
    /// Stored sign-in of the user (table Autenticacion); Password and Token are kept encrypted.
    /// </summary>
    [Table("Autenticacion")]
    public class Autenticacion
    {
        [Key]
        public int IdAutenticacion { get; set; }
        public string RFC { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public DateTime? FechaAutenticacion { get; set; } = DateTime.Now;
    }
}
