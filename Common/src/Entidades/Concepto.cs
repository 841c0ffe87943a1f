/*
 * Holds one invoice line item. IdGuidConcepto and UUID pass through ConvertToLower.UUID on write
 * and read, the same function that the tax, customs, property-account and part entities apply to
 * their matching keys, so both sides of a link are compared in one form. IdGuidComprobante is
 * stored unchanged.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("Conceptos")]
    public class Concepto
    {
        /// <summary>
        /// The integer marked Key is the primary key; the GUID-style strings below only link rows.
        /// </summary>
        [Key]
        public int IdConcepto { get; set; }

        private string idGuidConcepto;
        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }

        public string ClaveProductoServicio { get; set; }
        public string NumeroIdentificacion { get; set; }
        public double Cantidad { get; set; }
        public string ClaveUnidad { get; set; }
        public string Unidad { get; set; }
        public string ObjetoImp { get; set; }
        public string Descripcion { get; set; }
        public double ValorUnitario { get; set; }
        public double Importe { get; set; }
        public double Descuento { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
        private string uuid;
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// Plain reference; nothing in this class fills it from IdGuidComprobante.
        /// </summary>
        public Comprobante Comprobante { get; set; }
    }
}
