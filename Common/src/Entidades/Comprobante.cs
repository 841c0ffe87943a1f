/*
 * Holds one invoice header, with its cancellation data and tax totals, as a flat record that
 * carries both a table mapping and a MongoDB document mapping. UUID goes through
 * ConvertToLower.UUID when written, and again on the stored result when read. The original-folio
 * date and the cancellation date are filtered through FechaCancelacionUtil on every read, so
 * callers and serializers can read a value that differs from the one assigned. Other entities tie
 * their rows to this header through their own IdGuidComprobante or UUID strings, and some also
 * hold a Comprobante reference.
 */
using Common.src.Utilerias;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using AutoMapper.Configuration.Annotations;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.src.Entidades
{
    [Table("Comprobantes")]
    public class Comprobante
    {
        /// <summary>
        /// BsonId makes this Guid the MongoDB _id. AutoMapper's Ignore skips the member when
        /// Comprobante is a map destination, so an Id on a source object is not copied in.
        /// </summary>
        [BsonId]
        [Ignore]
        public Guid Id { get; set; }
        /// <summary>
        /// Stored exactly as given, with no ConvertToLower.UUID pass, unlike UUID below.
        /// </summary>
        public string IdGuidComprobante { get; set; }

        private string uuid;
        /// <summary>
        /// Validation reads UUID through its getter, so the converted value is what is checked:
        /// Required rejects null, empty or whitespace-only text, and at most 36 characters are
        /// allowed, the length of a hyphenated GUID (8+4+4+4+12 digits plus 4 hyphens).
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        [Required(ErrorMessage = "La versión del comprobante es requerido")]
        [StringLength(3)]
        public string Version { get; set; }
        /// <summary>
        /// A DateTime is never null, so this Required check passes even for an unassigned
        /// DateTime.MinValue; only the reference-type properties can actually fail it.
        /// </summary>
        [Required(ErrorMessage = "La fecha del comprobante es requerido")]
        public DateTime Fecha { get; set; }
        [Required(ErrorMessage = "El Sello del comprobante es requerido")]
        public string Sello { get; set; }
        [Required(ErrorMessage = "El Numero de Certificado del comprobante es requerido")]
        public string NumeroCertificado { get; set; }
        [Required(ErrorMessage = "El Cerficiado del comprobante es requerido")]
        public string Certificado { get; set; }

        /// <summary>
        /// Like Fecha, a double is never null, so SubTotal and Total pass Required even when they
        /// are 0.
        /// </summary>
        [Required(ErrorMessage = "El Subtotal del comprobante es requerido")]
        public double SubTotal { get; set; }
        [Required(ErrorMessage = "El importe Total del comprobante es requerido")]
        public double Total { get; set; }
        [Required(ErrorMessage = "El TipoComprobante es requerido")]
        public string TipoComprobante { get; set; }
        [Required(ErrorMessage = "El exportacion es requerido")]
        public string Exportacion { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string FormaPago { get; set; }
        public string CondicionesPago { get; set; }
        public double Descuento { get; set; }
        public string MotivoDescuento { get; set; }
        public string TipoCambio { get; set; }
        public string Moneda { get; set; }
        public string MetodoPago { get; set; }
        public string LugarExpedicion { get; set; }
        public string NumeroCuentaPago { get; set; }
        public string FolioFiscalOriginal { get; set; }
        public string SerieFolioFiscalOriginal { get; set; }

        private DateTime? fechaFolioFiscalOrig;
        public DateTime? FechaFolioFiscalOrig
        {
            // The setter stores the raw value, but the getter returns whatever
            // verifcarFechaCancelacionDateTime yields for it, so reading right after assigning may
            // not give back the same DateTime.
            get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime(fechaFolioFiscalOrig); }
            set { fechaFolioFiscalOrig = value; }
        }

        public double MontoFolioFiscalOrig { get; set; }
        public string Confirmacion { get; set; }
        public string PacCertificador { get; set; }
        public string PathFull { get; set; }
        public string Descripcion { get; set; }
        public string Motivo { get; set; }
        public string Cancelable { get; set; }
        public string EstatusCancelacion { get; set; }
        public string UUIDSutitucion { get; set; }

        private DateTime? fechaCancelacion;
        public DateTime? FechaCancelacion
        {
            // Same read-through rule as FechaFolioFiscalOrig: the raw value is kept in the backing
            // field, and every read goes through verifcarFechaCancelacionDateTime.
            get { return FechaCancelacionUtil.verifcarFechaCancelacionDateTime(fechaCancelacion); }
            set { fechaCancelacion = value; }
        }

        public string Procedencia { get; set; }
        public string Movimiento { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so a new Comprobante reads "" until a status
        /// is assigned.
        /// </summary>
        public string Status { get; set; } = "";

        /// <summary>
        /// Set to local DateTime.Now when the object is constructed; a mapper or deserializer that
        /// assigns it afterwards replaces that construction time.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;

        #region totales
        //totales
        public double TotalRetenidoIVA { get; set; }
        /// <summary>
        /// These totals are stored as assigned; nothing in this class derives TotalRetenidos or
        /// TotalTrasladado from the per-tax fields, so whoever fills them keeps them consistent.
        /// </summary>
        public double TotalRetenidoIEPS { get; set; }
        public double TotalRetenidoISR { get; set; }
        public double TotalRetenidos { get; set; }
        public double TotalTrasladadoIVAExento { get; set; }
        public double TotalTrasladadoIVACero { get; set; }
        public double TotalTrasladadoIVAOcho { get; set; }
        public double TotalTrasladadoIVADieciseis { get; set; }
        public double TotalTrasladadoIVA { get; set; }
        public double TotalTrasladadoIEPS { get; set; }
        public double TotalTrasladado { get; set; }
        #endregion
    }
}
