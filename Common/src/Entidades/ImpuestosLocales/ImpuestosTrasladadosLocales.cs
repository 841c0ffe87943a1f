/*
 * One transferred local tax line for the ImpuestosTrasladadosLocales table, with a tax name, a
 * textual rate and a double amount. IdGuidImpuestoLocal ties it to an ImpuestosLocales header and
 * is stored unconverted. Only UUID passes through ConvertToLower.UUID, on assignment and again on
 * read.
 */
using Common.src.Utilerias;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.ImpuestosLocales
{
    [Table("ImpuestosTrasladadosLocales")]
    public class ImpuestosTrasladadosLocales
    {
        public int IdImpuestoTrasladadoLocal { get; set; }

        public string Impuesto { get; set; }

        public string Tasa { get; set; }

        public double Importe { get; set; }

        public string IdGuidImpuestoLocal { get; set; }

        public string Procedencia { get; set; }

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
