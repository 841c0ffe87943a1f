/*
 * Holds a customs entry, with number, date and customs office, tied by IdGuidParte and to the
 * invoice by UUID. Both keys pass through ConvertToLower.UUID when written and again when read,
 * and UUID carries no validation attributes.
 */
using Common.src.Utilerias;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Common.src.Entidades
{
    [Table("Parte_InformacionAduanera")]
    public class ParteInformacionAduanera
    {
        [Key]
        public int IdParte_InformacionAduanera { get; set; }

        private string idGuidParte;
        public string IdGuidParte
        {
            get { return ConvertToLower.UUID(idGuidParte); }
            set { idGuidParte = ConvertToLower.UUID(value); }
        }
        public string Numero { get; set; }
        /// <summary>
        /// Cannot be null, so an unassigned date reads as DateTime.MinValue.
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
