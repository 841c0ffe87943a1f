/*
 * Holds a company with its credential type and value. RFC, Password and RazonSocial default to
 * empty strings, and FechaRegistro to the local time at construction.
 */
using System;

namespace Common.src.Model
{
    public class EmpresaModel
    {
        public string RFC { get; set; } = "";

        public string Password { get; set; } = "";

        public string RazonSocial { get; set; } = "";

        public DateTime FechaRegistro { get; set; } = DateTime.Now;

        public Enum.TipoCredencial TipoCredencial { get; set; }

        public String Credencial { get; set; }

    }
}
