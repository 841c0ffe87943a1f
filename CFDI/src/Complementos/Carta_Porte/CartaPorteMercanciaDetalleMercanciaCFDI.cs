/*
 * Holds weight detail for a goods item: a unit string, three double weights and a piece count kept
 * as a string. Each is a public field with get/set methods that return the stored value.
 */
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteMercanciaDetalleMercanciaCFDI
    {
        public string UnidadPesoMerc;

        /// <summary>
        /// The three weights are stored independently, and nothing here checks that PesoBruto
        /// equals PesoNeto plus PesoTara. For example, 12.5, 10 and 2 are kept as given even though
        /// 10 + 2 is 12.
        /// </summary>
        public double PesoBruto;

        public double PesoNeto;

        public double PesoTara;

        public string NumPiezas;

        public string setUnidadPesoMerc(string UnidadPesoMerc)
        {
            return this.UnidadPesoMerc = UnidadPesoMerc;
        }
        public string getUnidadPesoMerc() {
            return this.UnidadPesoMerc;
        }

        public double setPesoBruto(double PesoBruto)
        {
            
            return this.PesoBruto = PesoBruto;
        }
        public double getPesoBruto() {
            return this.PesoBruto;
        }

        public double setPesoNeto(double PesoNeto)
        {
            
            return this.PesoNeto = PesoNeto;
        }
        public double getPesoNeto() {
            return this.PesoNeto;
        }

        public double setPesoTara(double PesoTara)
        {
            
            return this.PesoTara = PesoTara;
        }
        public double getPesoTara() {
            return this.PesoTara;
        }

        public string setNumPiezas(string NumPiezas) {
            return this.NumPiezas = NumPiezas;
        }

        public string getNumPiezas() {
            return this.NumPiezas;
        }




        public CartaPorteMercanciaDetalleMercanciaCFDI() { }
    }
}
