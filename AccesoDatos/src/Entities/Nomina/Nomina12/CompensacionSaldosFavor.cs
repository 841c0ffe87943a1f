/*
 * Maps a V12CompensacionSaldosFavor row: an integer key, two double amounts, a year string, a
 * source and two identifier strings. IdGuidOtroPago and UUID pass through ConvertToLower.UUID both
 * when set and when read, so queries that compare against them should apply the same
 * normalization.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AccesoDatos.Entities.Nomina.Nomina12
{
    [Table("V12CompensacionSaldosFavor")]
    public class CompensacionSaldosFavor
    {
        [Key]
        public int IdCompesacionSaldoFavor { set; get; }

        public double SaldoFavor { set; get; }
        public string Ano { set; get; }
        public double RemanenteSaldoFavor { set; get; }
        public string Procedencia { set; get; }

        private string idGuidOtroPago;
        public string IdGuidOtroPago
        {
            set => idGuidOtroPago = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidOtroPago);
        }

        private string uuid;

        /// <summary>
        /// A null or empty UUID fails validation, as does one over 36 characters.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            set => uuid = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(uuid);
        }
    }
}
