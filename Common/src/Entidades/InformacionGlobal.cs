/*
 * Entity for the InformacionGlobal table that holds a receipt's global invoice fields under an
 * integer key, with both receipt identifier strings passed through ConvertToLower.UUID on every
 * read and write.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    /// <summary>
    /// Global invoice data of a CFDI 4.0 (periodicity, months, year).
    /// </summary>
    [Table("InformacionGlobal")]
    public class InformacionGlobal
    {
        [Key]
        public int IdInformacionGlobal { get; set; }

        public string Periodicidad { get; set; }
        public string Meses { get; set; }
        public string Ano { get; set; }
        public string Procedencia { get; set; }

        private string idGuidComprobante;
        public string IdGuidComprobante
        {
            // The value is run through ConvertToLower.UUID both when stored and when read.
            get { return ConvertToLower.UUID(idGuidComprobante); }
            set { idGuidComprobante = ConvertToLower.UUID(value); }
        }

        private string uuid;
        /// <summary>
        /// Only UUID carries this Required check; IdGuidComprobante has none.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
