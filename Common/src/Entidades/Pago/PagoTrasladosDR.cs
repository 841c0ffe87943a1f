/*
 * Transfer line for the PagoTrasladosDR table, matching PagoRetencionesDR field for field: a tax,
 * a factor type, and a double rate, amount and base. IdGuidDR and UUID keep private fields and
 * convert through ConvertToLower.UUID whenever they are set or read.
 */
using Common.src.Utilerias;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago
{
    [Table("PagoTrasladosDR")]
    public class PagoTrasladosDR
    {
        public string ImpuestoDR { get; set; }

        public string TipoFactorDR { get; set; }

        public double TasaOCuotaDR { get; set; }

        public double ImporteDR { get; set; }

        public double BaseDR { get; set; }

        public string Procedencia { get; set; }

        private string idGuidDR;

        /// <summary>
        /// Parent link; converting on both set and get keeps it comparable with ids that pass
        /// through the same conversion elsewhere.
        /// </summary>
        public string IdGuidDR
        {
            get { return ConvertToLower.UUID(idGuidDR); }
            set { idGuidDR = ConvertToLower.UUID(value); }
        }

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
