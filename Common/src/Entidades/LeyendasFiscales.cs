/*
 * Holds the header of a fiscal-legends group for one invoice. Its IdGuidLeyendasFiscales is the
 * key that Leyenda rows point to. That key and UUID pass through ConvertToLower.UUID on write and
 * read, while IdGuidComprobante and Version are stored as given.
 */
using Common.src.Utilerias;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("leyendasFiscales")]
    public class LeyendasFiscales
    {
        [Key]
        public int IdLeyendasFiscales { get; set; }

        private string idGuidLeyendasFiscales;
        public string IdGuidLeyendasFiscales
        {
            get { return ConvertToLower.UUID(idGuidLeyendasFiscales); }
            set { idGuidLeyendasFiscales = ConvertToLower.UUID(value); }
        }

        public string Version { get; set; }
        public string IdGuidComprobante { get; set; }

        private string uuid;
        /// <summary>
        /// Validation sees the converted UUID, because DataAnnotations reads it through the getter.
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
