/*
 * Plain settable holder for ClaveConsumo, Cantidad and Accion values.
 */
namespace GarvoTra
{
    public class Consumos
    {
        public string ClaveConsumo { get; set; }
        public int Cantidad { get; set; }
        public string Accion { get; set; }
    }
}
