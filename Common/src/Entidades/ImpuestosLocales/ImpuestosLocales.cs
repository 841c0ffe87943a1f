/*
 * Header row for the ImpuestosLocales table with a version, totals of transferred and withheld
 * local taxes, and links to a voucher by IdGuidComprobante and UUID. Only UUID goes through
 * ConvertToLower.UUID. IdGuidImpuestoLocal, the value that the retenidos and trasladados rows
 * carry, is stored as given.
 */
using Common.src.Utilerias;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.ImpuestosLocales
{
    [Table("ImpuestosLocales")]
    public class ImpuestosLocales
    {
        public int IdImpuestoLocal { get; set; }

        public string IdGuidImpuestoLocal { get; set; }

        public string Version { get; set; }

        public double TotalImpuestosTrasladados { get; set; }

        public double TotalImmpuestosRetenidos { get; set; }

        public string Procedencia { get; set; }

        public string IdGuidComprobante { get; set; }

        private string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }

        }

    }
}
