/*
 * Holds a vehicle's configuration, plate and model year, keyed to its parent autotransporte
 * record; the class is internal and its two private fields have no accessor.
 */
namespace Common.src.Model.Carta_Porte
{
    class AutotransporteIdentificacionVehicularModel
    {
        private string UUID;
        private string IdGuidIdentificacionVehicular;
        public string ConfigVehicular { get; set; }
        public string PlacaVM { get; set; }
        public string AnioModeloVM { get; set; }
        public string IdGuidCartaPorteMercanciasAutotransporte { get; set; }
        public string Procedencia { get; set; }
    }
}
