/*
 * Represents a payment group row in the Pagos table, keyed by IdPagos. IdGuidPagos and UUID both
 * pass through ConvertToLower.UUID on set and on get.
 */
using Common.src.Utilerias;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago_
{
    [Table("Pagos")]
    public class Pagos
    {
        private string uuid;
        private string idGuidPagos;

        [Key]
        public int IdPagos { get; set; }
        public string IdGuidPagos
        {
            get { return ConvertToLower.UUID(idGuidPagos); }
            set { idGuidPagos = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// IdGuidComprobante is a plain auto-property and keeps exactly the text assigned, unlike
        /// IdGuidPagos.
        /// </summary>
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
        public string Version { get; set; }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
