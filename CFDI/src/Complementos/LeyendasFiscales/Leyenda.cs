/*
 * Holds one legend's disposicionFiscal, norma and textoLeyenda strings;
 * LeyendasFiscales.addLeyendas collects these objects.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.LeyendasFiscales
{
    public class Leyenda
    {
        /// <summary>
        /// All three start null, and nothing requires textoLeyenda to be set before the object goes
        /// into a list.
        /// </summary>
        private string disposicionFiscal;
        private string norma;
        private string textoLeyenda;


        public string setdisposicionFiscal(string disposicionFiscal)
        {
            return this.disposicionFiscal = disposicionFiscal;
        }


        public string getdisposicionFiscal()
        {
            return this.disposicionFiscal;
        }


        public string setNorma(string norma)
        {
            return this.norma = norma;
        }


        public string getNorma()
        {
            return this.norma;
        }


        /// <summary>
        /// Returns the stored text, so the call can be used inline, for example as an argument.
        /// </summary>
        public string setTextoLeyenda(string textoLeyenda)
        {
            return this.textoLeyenda = textoLeyenda;
        }


        public string getTextoLeyenda()
        {
            return this.textoLeyenda;
        }
    }
}
