/*
 * Product data; only nombre is read in this code, by ContratacionImpl.isVariasBD.
 */
namespace GarvoTra.Model
{
    public class Producto
    {
        public string clave { get; set; }
        public string nombre { get; set; }
        public string descripcion { get; set; }
    }
}
