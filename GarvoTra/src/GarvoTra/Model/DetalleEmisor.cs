/*
 * activacion false makes ContratacionImpl.isCuentaActiva throw; the other fields are plain
 * strings.
 */
namespace GarvoTra.Model
{
 public class DetalleEmisor
    {
        public string nombre { get; set; }
        public string telefono { get; set; }
        public bool activacion { get; set; }
    }
}
