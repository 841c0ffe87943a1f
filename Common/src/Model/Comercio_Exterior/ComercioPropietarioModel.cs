/*
 * Holds one owner record of a foreign-trade complement, with tax ID and ResidenciaFiscal, tied to
 * its parent through IdGuidComercioExterior.
 */
namespace Common.src.Model.Comercio_Exterior
{
    public class ComercioPropietarioModel
    {
        public string IdGuidComercioPropietario { get; set; }
        public string UUID { get; set; }
        public string NumeroRegIdTrib { get; set; }
        public string ResidenciaFiscal { get; set; }
        public string IdGuidComercioExterior { get; set; }
        public string Procedencia { get; set; }
    }
}
