/*
 * Maps one row of the EmpresaDALROZO table, keyed by IdEmpresaDALROZO, with Password and RFC
 * required for validation.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("EmpresaDALROZO")]
    public class EmpresaDALROZO
    {
        [Key]
        public int IdEmpresaDALROZO { get; set; }

        public string RazonSocial { get; set; }

        [Required( ErrorMessage = "El Password de la empresa es requerido" )]
        public string Password { get; set; }

        public string Procedencia { get; set; }

        /// <summary>
        /// RFC starts empty, which Required rejects by default, so validation fails until a value
        /// is assigned.
        /// </summary>
        [Required( ErrorMessage = "El rfc de la empresa DALROZO es requerido" )]
        public string RFC { get; set; } = "";
    }
}
