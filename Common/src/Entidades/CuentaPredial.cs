/*
 * Holds a property-account number attached to a line item, linked to its Concepto by
 * IdGuidConcepto and to the invoice by UUID, both passed through ConvertToLower.UUID on write and
 * read. The Comprobante reference is a plain property that is not filled from those keys here.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("CuentaPredial")]
    public class CuentaPredial
    {
        [Key]
        public int IdCuentaPredial { get; set; }

        private string idGuidConcepto;
        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }
        public string Numero { get; set; }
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
