/*
 * Same five integer counters as Consumibles, as a separate type; missing keys leave a counter at
 * 0.
 */
namespace GarvoTra.Model
{
  public class ConsumiblesDisponibles
    {
        public int NINST { get; set; }
        public int NEMPR { get; set; }
        public int NDESC { get; set; }
        public int NDESF { get; set; }
        public int NCONS { get; set; }
    }
}
