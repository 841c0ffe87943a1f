/*
 * Maps a row of the Empresas table, and each string property starts empty so none is null after
 * construction.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("Empresas")]
    public class Empresas
    {
        public DateTime FechaRegistro { get; set; }
        public string Password { get; set; } = "";
        public string RFC { get; set; } = "";
        public string RazonSocial { get; set; } = "";
        public string Credencial { get; set; } = "";
    }
}
