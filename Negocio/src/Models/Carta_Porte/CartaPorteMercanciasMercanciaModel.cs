/*
 * Data holder for one goods line of a Carta Porte, with one public property per stored field and
 * no behavior; mappers copy between it and the entity by matching property names.
 */
namespace Common.src.Model.Carta_Porte
{
    /// <summary>
    /// Model of the CartaPorteMercanciasMercancia entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class CartaPorteMercanciasMercanciaModel
    {
        public string IdGuidCartaPorteMercanciasMercancia { get; set; }
        public string BienesTransp { get; set; }
        public string ClaveSTCC { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Cantidad is numeric, while PesoEnKg and ValorMercancia are kept as text, so no parsing
        /// or rounding happens in this class.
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
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
