/*
 * Collects Leyenda objects under one version string; the constructor creates the list, so
 * addLeyendas works immediately.
 */
using CFDI.src.Utils;
using System.Collections.Generic;

namespace CFDI.src.Complementos.LeyendasFiscales
{
    public class LeyendasFiscales
    {
        private string version;

        private List<Leyenda> leyenda;


        public LeyendasFiscales()
        {
            leyenda = new List<Leyenda>();
        }


        /// <summary>
        /// Appends in call order with no null or duplicate check. getLeyendas returns this same
        /// list, not a copy.
        /// </summary>
        public void addLeyendas(Leyenda leyenda)
        {
            this.leyenda.Add(leyenda);
        }


        public List<Leyenda> getLeyendas()
        {
            return leyenda;
        }


        public string setVersion(string version)
        {
            return this.version = version;
        }


        public string getVersion()
        {
            return version;
        }
    }
}
