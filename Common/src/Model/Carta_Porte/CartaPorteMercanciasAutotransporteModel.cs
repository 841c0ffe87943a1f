/*
 * Holds the permit type and number for a road-transport section, tied to its goods record; UUID
 * and the class's own key are private fields without accessors.
 */
namespace Common.src.Model.Carta_Porte
{
    public class CartaPorteMercanciasAutotransporteModel
    {
        private string UUID;
        private string IdGuidCartaPorteMercanciasAutotransporte;
        public string PermSCT { get; set; }
        public string NumPermisoSCT { get; set; }
        public string IdGuidCartaPorteMercancias { get; set; }
        public string Procedencia { get; set; }
    }
}
