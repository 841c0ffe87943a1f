/*
 * Holds the receiver of an invoice: identity, residence, registration, usage, fiscal address and
 * regime fields. It is linked by IdGuidComprobante, stored as given, and by a UUID normalized
 * through ConvertToLower.UUID on write and read. There is no Key property, and UUID has no length
 * limit here.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("Receptores")]
    public class Receptores
    {
        public string RFC { get; set; }
        public string Nombre { get; set; }
        public string ResidenciaFiscal { get; set; }
        public string NumeroRegistroTributario { get; set; }
        public string UsoCFDI { get; set; }
        public string DomicilioFiscalReceptor { get; set; }
        public string RegimenFiscalReceptor { get; set; }
        public string NacionalidadR { get; set; }
        public string CurpR { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
        private string idUUID;
        /// <summary>
        /// Required is checked on the converted UUID, rejecting null, empty or whitespace-only
        /// values.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        public string UUID
        {
            get { return ConvertToLower.UUID(idUUID); }
            set { idUUID = ConvertToLower.UUID(value); }
        }
    }
}
