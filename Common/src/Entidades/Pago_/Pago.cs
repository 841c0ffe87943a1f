/*
 * Represents one payment of a payment complement, stored in the Pago table, with its date, amount,
 * bank accounts, and the payment chain and seal. IdGuidPago identifies the row, and IdGuidPagos
 * has the same name as a property on Pagos. All three identifier properties go through
 * ConvertToLower.UUID on set and on get.
 */
using Common.src.Utilerias;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago_
{
    [Table("Pago")]
    public class Pago
    {
        private string uuid;
        private string idGuidPagos;
        private string idGuidPago;

        [Key]
        public int IdPago { get; set; }
        public string IdGuidPago
        {
            get { return ConvertToLower.UUID(idGuidPago); }
            set { idGuidPago = ConvertToLower.UUID(value); }
        }
        public DateTime FechaPago { get; set; }
        public string FormaPago { get; set; }
        public string Moneda { get; set; }
        public string TipoCambio { get; set; }
        /// <summary>
        /// Monto is a double while TipoCambio is text, so any currency conversion has to parse
        /// TipoCambio first.
        /// </summary>
        public double Monto { get; set; }
        public string NumeroOperacion { get; set; }
        public string RFCEmisorCuentaOrdinaria { get; set; }
        public string NombreBancoOrdinarioExterior { get; set; }
        public string CuentaOrdenante { get; set; }
        public string RFCEmisorCuentaBeneficiaria { get; set; }
        public string CuentaBeneficiaria { get; set; }
        /// <summary>
        /// CertificadoPago, CadenaPago and SelloPago are plain strings with no validation or length
        /// limit here.
        /// </summary>
        public string CertificadoPago { get; set; }
        public string TipoCadenaPago { get; set; }
        public string CadenaPago { get; set; }
        public string SelloPago { get; set; }
        public string Procedencia { get; set; }

        public string IdGuidPagos
        {
            get { return ConvertToLower.UUID(idGuidPagos); }
            set { idGuidPagos = ConvertToLower.UUID(value); }
        }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
