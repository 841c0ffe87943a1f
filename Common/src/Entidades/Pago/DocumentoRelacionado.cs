/*
 * Describes one related document of a payment, stored in PagoDocumentosRelacionados, with its
 * series, currency, balances and paid amounts. IdDocumento, IdGuidPago, IdGuidDR and UUID each go
 * through ConvertToLower.UUID on set and again on get, so every identifier written here gets the
 * same conversion before it is stored or compared.
 */
using Common.src.Utilerias;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago
{
    [Table("PagoDocumentosRelacionados")]
    public class DocumentoRelacionado
    {
        private string uuid;
        private string idGuidPago;
        private string idGuidDR;
        private string idDocumento;

        [Key]
        public int IdDocumentoRelacinado { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string Moneda { get; set; }
        /// <summary>
        /// TipoCambio and NumeroParcialidad are stored as text, so nothing here checks that they
        /// hold numbers.
        /// </summary>
        public string TipoCambio { get; set; }
        public string MetodoPago { get; set; }
        public DateTime FechaPago { get; set; }
        public string NumeroParcialidad { get; set; }
        public double ImporteSaldoAnterior { get; set; }
        public double ImportePagado { get; set; }
        public double EquivalenciaDR { get; set; }
        public string ObjetoImpDR { get; set; }
        public double ImporteSaldoInsoluto { get; set; }

        public string Procedencia { get; set; }

        public string IdDocumento
        {
            get { return ConvertToLower.UUID(idDocumento); }
            set { idDocumento = ConvertToLower.UUID(value); }
        }

        public string IdGuidPago
        {
            get { return ConvertToLower.UUID(idGuidPago); }
            set { idGuidPago = ConvertToLower.UUID(value); }
        }

        public string IdGuidDR
        {
            get { return ConvertToLower.UUID(idGuidDR); }
            set { idGuidDR = ConvertToLower.UUID(value); }
        }

        /// <summary>
        /// Only UUID is validated. Required rejects null, empty or whitespace-only text, and
        /// StringLength rejects more than 36 characters, the length of a hyphenated GUID.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
