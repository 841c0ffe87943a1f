/*
 * Maps one V12Deducciones row holding two double totals and a source, keyed by an integer and
 * carrying three identifier strings: IdGuidDeducciones, IdGuidNomina and UUID. Each identifier
 * passes through ConvertToLower.UUID when assigned and again when read, so values compared against
 * them elsewhere need the same normalization.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace AccesoDatos.Entities.Nomina.Nomina12
{
    [Table("V12Deducciones")]
    public class Deducciones
    {
        [Key]
        public int IdDeducciones { set; get; }

        private string idGuidDeducciones;

        public string IdGuidDeducciones
        {
            set => idGuidDeducciones = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidDeducciones);
        }

        public double TotalOtrasDeducciones { set; get; }
        public double TotalImpuestosRetenidos { set; get; }
        public string Procedencia { set; get; }

        private string idGuidNomina;

        public string IdGuidNomina
        {
            set => idGuidNomina = ConvertToLower.UUID(value);
            get => ConvertToLower.UUID(idGuidNomina);
        }

        private string uuid;

        /// <summary>
        /// Required, with a 36-character cap; the other identifiers carry no validation attributes.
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
