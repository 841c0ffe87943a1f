/*
 * Holds one company's certificate data: certificate number, RFC, name, full paths to the cer, key
 * and pfx files, and the password. FechaProcesado defaults to the local time at construction.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Certificados
{
    /// <summary>
    /// Maps to table EmpresaFIEL.
    /// </summary>
    [Table("EmpresaFIEL")]
    public class EmpresaFIEL
    {
        public string IdEmpresaFIEL { get; set; }
        public string Password { get; set; }
        public string NumeroCertificado { get; set; }
        public string RFC { get; set; }
        public string RazonSocial { get; set; }
        public string PathCerFull { get; set; }
        public string PathKeyFull { get; set; }
        public string PathPxfFull { get; set; }
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
    }
}
