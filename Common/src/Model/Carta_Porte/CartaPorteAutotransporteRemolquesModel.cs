/*
 * Holds one trailer's subtype and plate, linked by IdGuidCartaPorteMercanciasAutotransporte to its
 * autotransporte record; the private UUID field has no accessor.
 */
namespace Common.src.Model.Carta_Porte
{
    public class CartaPorteAutotransporteRemolquesModel
    {
        private string UUID;
        public string SubTipoRem { get; set; }
        public string Placa { get; set; }
        public string IdGuidCartaPorteMercanciasAutotransporte { get; set; }
        public string Procedencia { get; set; }
    }
}
