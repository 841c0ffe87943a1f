/*
 * Holds one identification guide for a goods item: a number, a description and a double weight,
 * each with get/set methods that return the stored value.
 */
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteMercanciaGuiasIdentificacionCFDI
    {
        public string NumeroGuiaIdentificacion;

        /// <summary>
        /// Unlike its neighbours this is an auto-property, so setDescripGuiaIdentificacion goes
        /// through the property setter; the result is the same plain store.
        /// </summary>
        public string DescripGuiaIdentificacion { get; set; }

        /// <summary>
        /// A double, so an unset weight reads as 0 and cannot be told apart from an explicit 0.
        /// </summary>
        public double PesoGuiaIdentificacion;

        public string setNumeroGuiaIdentificacion(string NumeroGuiaIdentificacion)
        {
            
            return this.NumeroGuiaIdentificacion = NumeroGuiaIdentificacion;
        }
        public string getNumeroGuiaIdentificacion() {
            return this.NumeroGuiaIdentificacion;
        }


        public string setDescripGuiaIdentificacion(string DescripGuiaIdentificacion)
        {
           
            return this.DescripGuiaIdentificacion = DescripGuiaIdentificacion;
        }
        public string getDescripGuiaIdentificacion() {
            return this.DescripGuiaIdentificacion;
        }

        public double setPesoGuiaIdentificacion (double PesoGuiaIdentificacion)
        {
            
            return this.PesoGuiaIdentificacion = PesoGuiaIdentificacion;
        }
        public double getPesoGuiaIdentificacion() {
            return this.PesoGuiaIdentificacion;
        }

        public CartaPorteMercanciaGuiasIdentificacionCFDI() { }
    }
}
