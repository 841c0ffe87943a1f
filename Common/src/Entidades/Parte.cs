/*
 * Holds one component part of a line item, with quantity, unit, identifier, description, unit
 * value and product code. It is linked to its Concepto by IdGuidConcepto and to the invoice by
 * UUID, and both pass through ConvertToLower.UUID on write and read. UUID here has no Required or
 * length attribute, unlike the tax entities.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Common.src.Entidades
{
    [Table("Parte")]
    public class Parte
    {
        [Key]
        public int IdParte { get; set; }

        private string idGuidConcepto;
        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }
        public double Cantidad { get; set; }
        public string Unidad { get; set; }
        public string NoIdentificacion { get; set; }
        public string Descripcion { get; set; }
        public double ValorUnitario { get; set; }
        public string ClaveProductoServicio { get; set; }
        public string Procedencia { get; set; }

        private string uuid;
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
