/*
 * Holds one goods line of a Carta Porte: transport codes, description, quantity, unit, dimensions,
 * hazardous-material and packaging data, weight, value and customs fraction. Its own key and UUID
 * go through ConvertToLower.UUID on get and set; IdGuidCartaPorteMercancias and UUIDComercioExt
 * are stored as given.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.Mercancia
{
    /// <summary>
    /// One good carried under a Carta Porte (table CartaPorteMercanciasMercancia).
    /// </summary>
    [Table(name: "CartaPorteMercanciasMercancia")]
    public class CartaPorteMercanciasMercancia
    {
        private string uuid;
        private string idGuidCartaPorteMercanciasMercancia;
        public string IdGuidCartaPorteMercanciasMercancia { get => ConvertToLower.UUID(idGuidCartaPorteMercanciasMercancia); set => idGuidCartaPorteMercanciasMercancia = ConvertToLower.UUID(value); }
        public string BienesTransp { get; set; }
        public string ClaveSTCC { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Cantidad is the only numeric field here; PesoEnKg and ValorMercancia are strings.
        /// Sorting or summing them needs a parse first, since text order differs (for example, "9"
        /// sorts after "10").
        /// </summary>
        public double Cantidad { get; set; }
        public string ClaveUnidad { get; set; }
        public string Unidad { get; set; }
        public string Dimensiones { get; set; }
        public string MaterialPeligroso { get; set; }
        public string CveMaterialPeligroso { get; set; }
        public string Embalaje { get; set; }
        public string DescripEmbalaje { get; set; }
        public string PesoEnKg { get; set; }
        public string ValorMercancia { get; set; }
        public string Moneda { get; set; }
        public string FraccionArancelaria { get; set; }
        public string UUIDComercioExt { get; set; }
        public string IdGuidCartaPorteMercancias { get; set; }
        /// <summary>
        /// The 36-character limit, a hyphenated GUID's length, applies only when DataAnnotations
        /// validation runs.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string Procedencia { get; set; }
    }
}
