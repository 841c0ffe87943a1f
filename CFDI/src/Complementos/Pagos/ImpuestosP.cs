/*
 * Gathers TrasladoP and RetencionP entries in two lists that the constructor creates. Each add
 * method appends to its list, and each getter returns the live list.
 */
using System.Collections.Generic;

namespace CFDI.src.Complementos.Pagos
{
    public class ImpuestosP
    {
        /// <summary>
        /// These fields share the names of their element types and have no access modifier, so they
        /// are private.
        /// </summary>
        List<TrasladoP> TrasladoP;
        List<RetencionP> RetencionP;


        public ImpuestosP()
        {
            this.TrasladoP = new List<TrasladoP>();
            this.RetencionP = new List<RetencionP>();

        }


        public void addTrasladoP(TrasladoP trasladoP)
        {
            this.TrasladoP.Add(trasladoP);
        }


        public void addRetencionP(RetencionP retencionP)
        {
            this.RetencionP.Add(retencionP);
        }


        public List<RetencionP> getRetencionP()
        {
            return this.RetencionP;
        }


        public List<TrasladoP> getTrasladoP()
        {
            return this.TrasladoP;
        }
    }
}
