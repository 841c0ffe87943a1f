/*
 * Wraps a single ParteTransporte string, reachable both as a public field and through get/set
 * methods on the same value; the setter returns what it stored.
 */
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI
    {
        public string ParteTransporte;
        public string setParteTransporte(string ParteTransporte)
        {
            return this.ParteTransporte = ParteTransporte;
        }
        public string getParteTransporte()
        {
            return this.ParteTransporte;
        }
        public CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI() { }
    }
}
