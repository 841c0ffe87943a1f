/*
 * Collects Pago entries and one Totales object into a container that also carries a version string
 * and a settable uuid. Entries are appended through addPagos and the totals are stored through
 * addTotales, and both throw on null. The counting methods walk the list: countPago gives the
 * number of entries, and countDocumentosRelacionados adds up each entry's own count.
 */
using System;
using System.Collections.Generic;
using CFDI.src.Complementos.Pago_;
using CFDI.src.Complementos.Pagos;

namespace CFDI.src.Complementos.Pagos_
{
    public class Pagos
    {
        private string version;
        private List<Pago> listaPagos;
        private Totales totales;
        public string uuid { get; set; }
        /// <summary>
        /// The list is created here and no member reassigns it, so getPagos returns a non-null list
        /// and the foreach in countDocumentosRelacionados always has a list to walk.
        /// </summary>
        public Pagos()
        {
            listaPagos = new List<Pago>();
        }

        public void addPagos(Pago pago)
        {
            if (pago == null)
            {
                throw new Exception("Se debé agregar al menos un Pago...");
            }
            this.listaPagos.Add(pago);
        }

        /// <summary>
        /// A second call replaces the stored totals rather than combining them with the earlier
        /// ones.
        /// </summary>
        public void addTotales(Totales totales)
        {
            if (totales == null)
            {
                throw new Exception("Se debé agregar los totales");
            }
            this.totales = totales;
        }

        public int countPago()
        {
            int cp = 0;
            if (getPagos() != null)
                cp = getPagos().Count;

            return cp;
        }

        /// <summary>
        /// Sums the per-entry counts; for example, entries holding 2 and 3 related documents give
        /// 5, and with no entries the result is 0.
        /// </summary>
        public int countDocumentosRelacionados()
        {
            int cp = 0;
            foreach (Pago pago in getPagos())
            {
                cp = cp + pago.countDocumentosRelacionados();
            }
            return cp;
        }

        public List<Pago> getPagos()
        {
            return listaPagos;
        }

        public Totales getTotales()
        {
            return totales;
        }

        public void setVersion(string version)
        {
            this.version = version;
        }

        public string getVersion()
        {
            return version;
        }
    }
}
