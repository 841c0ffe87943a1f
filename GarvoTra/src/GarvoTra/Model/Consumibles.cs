/*
 * Five integer counters filled by name; a key missing from the JSON leaves its counter at 0.
 */
namespace GarvoTra.Model
{
  public class Consumibles
    {
        public int NINST { get; set; }
        public int NEMPR { get; set; }
        public int NDESC { get; set; }
        public int NDESF { get; set; }
        public int NCONS { get; set; }
    }
}
