/*
 * Withholding line for the PagoRetencionesDR table with a tax, a factor type, and a rate, amount
 * and base, the last three as doubles. IdGuidDR links it to its parent and, like UUID, passes
 * through ConvertToLower.UUID on assignment and again on read.
 */
using Common.src.Utilerias;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago
{
    [Table("PagoRetencionesDR")]
    public class PagoRetencionesDR
    {
        public string ImpuestoDR { get; set; }

        public string TipoFactorDR { get; set; }

        /// <summary>
        /// Stored independently: ImporteDR is not computed here from BaseDR × TasaOCuotaDR, so base
        /// 100 at rate 0.16 does not fill in 16.
        /// </summary>
        public double TasaOCuotaDR { get; set; }

        public double ImporteDR { get; set; }

        public double BaseDR { get; set; }

        public string Procedencia { get; set; }

        private string idGuidDR;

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
