/*
 * Data read by ContratacionImpl: a non-null error makes most of its checks throw, and contratacion
 * false makes isContratacion throw.
 */
namespace GarvoTra.Model
{
  public class ContratacionObject
    {
        public bool contratacion { get; set; }
        public DetalleContratacion detalle_contratacion { get; set; }
        public DetalleEmisor detalle_emisor { get; set; }
        public ConsumiblesDisponibles consumibles_disponibles { get; set; }
        public string error { get; set; }
    }
}
