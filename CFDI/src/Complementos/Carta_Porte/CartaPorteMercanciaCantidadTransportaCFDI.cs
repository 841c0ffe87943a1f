/*
 * Records one Cantidad/IDOrigen/IDDestino/CvesTransporte entry as four public strings with
 * matching get/set methods; each setter returns the stored value.
 */
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteMercanciaCantidadTransportaCFDI
    {
        /// <summary>
        /// Cantidad is a string here, unlike the double Cantidad of the goods item, so no numeric
        /// parsing or rounding happens on the way in.
        /// </summary>
        public string Cantidad;

        public string IDOrigen;

        public string IDDestino;

        public string CvesTransporte;



        public string setCantidad(string Cantidad) {
            return this.Cantidad = Cantidad;
        }

        public string getCantidad() {
            return this.Cantidad;
        }

        public string setIDOrigen(string IDOrigen) {
            return this.IDOrigen = IDOrigen;
        }

        public string getIDOrigen() {
            return this.IDOrigen;
        }

        public string setIDDestino(string IDDestino) {
            return this.IDDestino = IDDestino;
        }

        public string getIDDestino() {
            return this.IDDestino;
        }

        public string setCvesTransporte(string CvesTransporte) {
            return this.CvesTransporte = CvesTransporte;
        }

        public string getCvesTransporte() {
            return this.CvesTransporte;
        }

        public CartaPorteMercanciaCantidadTransportaCFDI() { }
    }
}
