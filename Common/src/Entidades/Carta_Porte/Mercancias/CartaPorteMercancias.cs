/*
 * Maps the goods node of a Carta Porte: total gross and net weight in UnidadPeso, the goods count
 * and the appraisal charge. It is linked to its Carta Porte by IdGuidCartaPorte and to the receipt
 * by UUID, and only the node key and UUID pass through ConvertToLower.UUID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias
{
    /// <summary>
    /// Goods node of a Carta Porte: totals of weight and count (table CartaPorteMercancias).
    /// </summary>
    [Table(name: "CartaPorteMercancias")]
    public class CartaPorteMercancias
    {
        private string uuid;
        private string idGuidCartaPorteMercancias;
        public string IdGuidCartaPorteMercancias { get => ConvertToLower.UUID(idGuidCartaPorteMercancias); set => idGuidCartaPorteMercancias = ConvertToLower.UUID(value); }
        public double PesoBrutoTotal { get; set; }
        public string UnidadPeso { get; set; }
        public double PesoNetoTotal { get; set; }
        /// <summary>
        /// NumTotalMercancias and CargoPorTasacion are kept as text, not numbers, so summing them
        /// across rows needs parsing first.
        /// </summary>
        public string NumTotalMercancias { get; set; }
        public string CargoPorTasacion { get; set; }
        public string IdGuidCartaPorte { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string Procedencia { get; set; }
    }
}
