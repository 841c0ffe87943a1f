/*
 * Holds one fiscal legend text with its provision and norm. It belongs to a LeyendasFiscales group
 * through IdGuidLeyendasFiscales, which, like the group's own key, passes through
 * ConvertToLower.UUID on write and read, so both sides of the link compare in the same form.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("leyenda")]
    public class Leyenda
    {
        [Key]
        public int IdLeyenda { get; set; }

        private string idGuidLeyenda;
        public string IdGuidLeyenda
        {
            get { return ConvertToLower.UUID(idGuidLeyenda); }
            set { idGuidLeyenda = ConvertToLower.UUID(value); }
        }

        public string disposicionFiscal { get; set; }
        public string norma { get; set; }
        public string textoLeyenda { get; set; }

        /// <summary>
        /// This foreign key must match LeyendasFiscales.IdGuidLeyendasFiscales; both are converted
        /// the same way.
        /// </summary>
        private string idGuidLeyendasFiscales;
        public string IdGuidLeyendasFiscales
        {
            get { return ConvertToLower.UUID(idGuidLeyendasFiscales); }
            set { idGuidLeyendasFiscales = ConvertToLower.UUID(value); }
        }

        private string uuid;

        /// <summary>
        /// Required and the 36-character limit are checked against the converted UUID that the
        /// getter returns.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
        public string Procedencia { get; set; }
    }
}
