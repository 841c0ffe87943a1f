/*
 * Models one related-CFDI node row. IdGuidRelacionados, IdGuidComprobante and UUID pass both reads
 * and writes through ConvertToLower.UUID, so what is stored and what is returned both go through
 * that helper. TipoRelacion and Procedencia are kept as given.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    /// <summary>
    /// Related-CFDI node of a CFDI: the relation type and the group key of its UUIDs.
    /// </summary>
    [Table("CFDIRelacionados")]
    public class CFDIRelacionados
    {
        public string TipoRelacion { get; set; }
        public string Procedencia { get; set; }

        private string idGuidRelacionados;
        public string IdGuidRelacionados
        {
            get { return ConvertToLower.UUID(idGuidRelacionados); }
            set { idGuidRelacionados = ConvertToLower.UUID(value); }
        }

        private string idGuidComprobante;
        public string IdGuidComprobante
        {
            get { return ConvertToLower.UUID(idGuidComprobante); }
            set { idGuidComprobante = ConvertToLower.UUID(value); }
        }

        private string uuid;
        /// <summary>
        /// Required is checked only when a DataAnnotations validator runs over the object;
        /// assigning the property does not enforce it.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
