/*
 * Stores one related UUID of a receipt. UUIDRelacionado is the referenced CFDI, IdGuidRelacionados
 * ties the row to its CFDIRelacionados node, and UUID ties it to the receipt that holds it. All
 * three keys pass through ConvertToLower.UUID on both set and get.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    /// <summary>
    /// One related UUID inside a CFDIRelacionados node.
    /// </summary>
    [Table("CFDIRelacionado")]
    public class CFDIRelacionado
    {
        /// <summary>
        /// IdCFDIRelacionado is the table key and the UUID fields are not, so several rows may
        /// share the same UUID.
        /// </summary>
        [Key]
        public int IdCFDIRelacionado { get; set; }

        public string Procedencia { get; set; }

        private string uuidRelacionado;
        public string UUIDRelacionado
        {
            get { return ConvertToLower.UUID(uuidRelacionado); }
            set { uuidRelacionado = ConvertToLower.UUID(value); }
        }

        private string idGuidRelacionados;
        public string IdGuidRelacionados
        {
            get { return ConvertToLower.UUID(idGuidRelacionados); }
            set { idGuidRelacionados = ConvertToLower.UUID(value); }
        }

        private string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
