/*
 * Stores the weight and piece details for one goods item in table
 * CartaPorteMercanciaDetalleMercancia. UUID passes through ConvertToLower.UUID on write and on
 * read.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.Mercancia
{
    [Table("CartaPorteMercanciaDetalleMercancia")]
    public class MercanciaDetalleMercancia
    {
        private string uuid;
        public string IdGuidMercanciaDetalle { get; set; }
        public string UnidadPesoMerc { get; set; }
        /// <summary>
        /// The three weights are independent doubles that read 0 when never assigned, while
        /// NumPiezas is kept as text.
        /// </summary>
        public double PesoBruto { get; set; }
        public double PesoNeto { get; set; }
        public double PesoTara { get; set; }
        public string NumPiezas { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidMercanciasMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
