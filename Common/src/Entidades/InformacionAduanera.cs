/*
 * Links a customs entry, with its number, date and customs office, to a line item by
 * IdGuidConcepto and to the invoice by UUID. Both keys are normalized through ConvertToLower.UUID
 * on write and read, matching the form Concepto uses.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    /// <summary>
    /// Customs record for one line item, kept in table InformacionAduaneras.
    /// </summary>
    [Table("InformacionAduaneras")]
    public class InformacionAduanera
    {
        [Key]
        public int IdInformacionAduanera { get; set; }

        private string idGuidConcepto;
        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }
        public string Numero { get; set; }
        /// <summary>
        /// Non-nullable, so an entry built without a customs date holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime Fecha { get; set; }
        public string Aduana { get; set; }
        public string Procedencia { get; set; }

        private string uuid;
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
        public Comprobante Comprobante { get; set; }
    }
}
