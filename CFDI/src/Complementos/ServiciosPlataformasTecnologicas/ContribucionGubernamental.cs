/*
 * Holds a contribution amount and the entity where it is paid as auto-properties, with set/get
 * methods that go through the same properties; the setters return nothing, and nothing is checked.
 */
namespace CFDI.src.Complementos.ServiciosPlataformasTecnologicas
{
    public class ContribucionGubernamental
    {
        public double ImpContrib { get; set; }
        public string EntidadDondePagaLaContribucion { get; set; }
        public void setImpContrib(double ImpContrib) {
            this.ImpContrib = ImpContrib;
        }
        public double getImpContrib() {
            return this.ImpContrib;
        }
        public void setEntidadDondePagaLaContribucion(string EntidadDondePagaLaContribucion) {
            this.EntidadDondePagaLaContribucion = EntidadDondePagaLaContribucion;        
        }
        public string getEntidadDondePagaLaContribucion() {
            return this.EntidadDondePagaLaContribucion;
        }
    }
}
