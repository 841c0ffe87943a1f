/*
 * Holds the issuer of an invoice, linked by IdGuidComprobante (stored as given) and by a UUID
 * normalized through ConvertToLower.UUID on write and read. Like Comprobante, it carries a Guid
 * that BsonId makes the MongoDB _id and that AutoMapper skips when mapping into this class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;
using AutoMapper.Configuration.Annotations;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;


namespace Common.src.Entidades
{
    [Table("Emisores")]
    public class Emisores
    {
        [BsonId]
        [Ignore]
        public Guid Id { get; set; }
        public string RFC { get; set; }
        public string Nombre { get; set; }
        public string RegimenFiscal { get; set; }
        public string FacAtrAdquirente { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
        private string idUUID;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        public string UUID
        {
            get { return ConvertToLower.UUID(idUUID); }
            set { idUUID = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// Each Emisores is built with its own new CFDI_LOCAL, so cfdi_local is non-null unless a
        /// caller sets it to null.
        /// </summary>
        public CFDI_LOCAL cfdi_local { get; set; } = new CFDI_LOCAL();
    }
}
