/*
 * Holds one withheld tax, with tax and amount, for a third party, keyed by a string Id.
 * IdPorCuentaTercero and UUID both pass through ConvertToLower.UUID on write and read.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("PorCuentaTercerosRetenidos")]
    public class PorCuentaTerceroRetenido
    {
        public string Id { get; set; }
        public string Impuesto { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }

        private string idPorCuentaTercero;
        /// <summary>
        /// The parent link is held in converted form; the getter applies ConvertToLower.UUID again
        /// to the stored value.
        /// </summary>
        public string IdPorCuentaTercero
        {
            get { return ConvertToLower.UUID(idPorCuentaTercero); }
            set { idPorCuentaTercero = ConvertToLower.UUID(value); }
        }
        
        private string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
