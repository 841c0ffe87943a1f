/*
 * Stores one key record in table FirmaKey, keyed by the Guid IdKey, with its PEM text, folio,
 * password, certificate number and a string IdFirma.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Certificados
{
    [Table("FirmaKey")]
    public class Key
    {
        /// <summary>
        /// Written with the full namespace because this class is itself named Key, so the short
        /// attribute name would be ambiguous.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public Guid IdKey { get; set; }
        public string Pem { get; set; }
        public string Folio { get; set; }
        public string Password { get; set; }
        public string NumeroCertificado { get; set; }
        public string IdFirma { get; set; }
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
    }
}
