/*
 * Pairs a charge Codigo with its Importe; OtrosCargos keeps these in its Cargos list.
 */
namespace CFDI.src.Complementos.Aerolineas
{
    public class Cargo
    {
        public string Codigo { get; set; }
        public double Importe { get; set; }

    }
}
