/*
 * Wraps one Pedimento string, readable as a public field or through get/set methods; the setter
 * returns the stored value.
 */
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteMercanciasMercanciaPedimentosCFDI
    {
        public string Pedimento;

        public string setPedimento(string pedimento) {
            return Pedimento = pedimento;
        }

        public string getPedimento() {
            return Pedimento;
        }
        public CartaPorteMercanciasMercanciaPedimentosCFDI()
        {
        }
    }
}
