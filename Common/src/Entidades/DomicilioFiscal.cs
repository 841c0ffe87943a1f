/*
 * Holds a fiscal address as free-text fields, linked to an invoice by UUID, which passes through
 * ConvertToLower.UUID on write and read. No field here is marked Required or length-limited, so
 * validation accepts an address whose fields are all null.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("DomicilioFiscal")]
    public class DomicilioFiscal
    {
        [Key]
        public int IdDomicilioFiscal { get; set; }
        /// <summary>
        /// Stored as given, without the conversion that UUID gets.
        /// </summary>
        public string IdGuid { get; set; }
        private string uuid;
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
        public string Calle { get; set; }
        public string NoExterior { get; set; }
        public string NoInterior { get; set; }
        public string Colonia { get; set; }
        public string Localidad { get; set; }
        public string Referencia { get; set; }
        public string Municipio { get; set; }
        public string Estado { get; set; }
        public string Pais { get; set; }
        public string TipoUbicacion { get; set; }
        public string CodigoPostal { get; set; }
        public string Procedencia { get; set; }
    }
}
