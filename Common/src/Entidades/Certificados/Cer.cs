/*
 * Row type for the FirmaCer table: a Guid key, start and end dates, text identifiers and a
 * processing timestamp.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Certificados
{

    [Table("FirmaCer")]
    public class Cer
    {
        [Key]
        public Guid IdCer { get; set; }

        public DateTime FechaInicio { get; set; }

        public DateTime FechaFinal { get; set; }

        public string Folio { get; set; }

        public string RFC { get; set; }

        public string NumeroCertificado { get; set; }

        public string IdFirma { get; set; }

        /// <summary>
        /// Set to local time, not UTC, whenever an instance is constructed; a later assignment
        /// replaces it.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
    }
}
