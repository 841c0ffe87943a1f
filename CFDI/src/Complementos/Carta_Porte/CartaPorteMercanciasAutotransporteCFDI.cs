/*
 * Holds the two permit strings PermSCT and NumPermisoSCT as public fields with get/set methods;
 * each setter returns the value it stored, and neither value is checked.
 */
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteMercanciasAutotransporteCFDI
    {
        public string PermSCT;

        public string NumPermisoSCT;
        public string setPermSCT(string PermSCT)
        {
            return this.PermSCT = PermSCT;
        }


        public string getNumPermisoSCT() {
            return this.NumPermisoSCT;
        }

        public string setNumPermisoSCT(string NumPermisoSCT)
        {
            return this.NumPermisoSCT = NumPermisoSCT;
        }


        public string getPermSCT() {
            return this.PermSCT;
        }
        
        public CartaPorteMercanciasAutotransporteCFDI() { }
    }
}
