/*
 * Holds one specific goods description (marca, modelo, subModelo, numeroSerie) as strings, tied to
 * its goods record through idGuidComercioMercancia.
 */
namespace Common.src.Model.Comercio_Exterior

{
    public class ComercioMercanciaDescripcionesEspecifcasModel
    {
        public string idGuidDescripcionEspecifica { get; set; }
        public string marca { get; set; }
        public string modelo { get; set; }
        public string subModelo { get; set; }
        public string numeroSerie { get; set; }
        public string idGuidComercioMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
