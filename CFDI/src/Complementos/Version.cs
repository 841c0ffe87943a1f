/*
 * Wraps one string, given to the constructor and replaceable later through setCadena, with no
 * checks on its value.
 */
namespace CFDI.src.Complementos
{
    public class Version
    {
        private string cadena;

        public Version(string cadena)
        {
            this.cadena = cadena;
        }

        public string getCadena()
        {
            return cadena;
        }

        public void setCadena(string cadena)
        {
            this.cadena = cadena;
        }

    }
}
