/*
 * Maps one V12Deduccion row with descriptive text fields, a double Importe and a source. Its two
 * identifiers, IdGuidDeducciones and UUID, go through ConvertToLower.UUID on write and on read,
 * the same normalization the Deducciones entity applies to its IdGuidDeducciones.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AccesoDatos.Entities.Nomina.Nomina12
{
    [Table("V12Deduccion")]
    public class Deduccion
    {
        [Key]
        public int idDeduccion { set; get; }
        public string TipoDeduccion { set; get; }
        public string Clave { set; get; }
        public string Concepto { set; get; }
        /// <summary>
        /// Importe is a double, so amounts are binary floating point rather than exact decimals.
        /// </summary>
        public double Importe { set; get; }
        public string Procedencia { set; get; }

        private string idGuidDeducciones;

        public string IdGuidDeducciones
        {
            set => idGuidDeducciones = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidDeducciones);
        }

        private string uuid;

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            set => uuid = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(uuid);
        }
    }
}
