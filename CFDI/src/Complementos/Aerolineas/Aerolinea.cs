/*
 * Holds an airline complement's Version, its TUA amount and one nested OtrosCargos group.
 */
namespace CFDI.src.Complementos.Aerolineas
{
    public class Aerolinea
    {

        public string Version { get; set; }
        public double TUA { get; set; }
        public OtrosCargos OtrosCargos { get; set; }

    }
}
