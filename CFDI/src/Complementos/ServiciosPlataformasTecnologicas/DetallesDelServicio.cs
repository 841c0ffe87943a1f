/*
 * Describes one service entry: four strings, a DateTime, a double price, and three nested objects
 * of types ComisionDelServicio, ContribucionGubernamental and ImpuestosTrasladadosdelServicio. The
 * scalar values are auto-properties wrapped by void setters and plain getters, so unlike most
 * classes here the set methods return nothing. The nested objects are public fields created with
 * the instance, reachable directly and through get/set methods that return or replace the same
 * reference. Entries are collected in a Servicios through addDetallesDelServicio.
 */
using System;

namespace CFDI.src.Complementos.ServiciosPlataformasTecnologicas
{
    public class DetallesDelServicio
    {
        public string FormaPagoServ { get; set; }
        public string TipoDeServ { get; set; }
        public string SubTipServ { get; set; }
        public string RFCTerceroAutorizado { get; set; }
        /// <summary>
        /// FechaServ is a value type, so if never set it holds default(DateTime) rather than null,
        /// and an unset date cannot be found with a null check.
        /// </summary>
        public DateTime FechaServ { get; set; }
        public Double PrecioServSinIVA { get; set; }
        /// <summary>
        /// These three start as new objects, so reading them before any set yields an object rather
        /// than null; setting one to null makes later reads return null.
        /// </summary>
        public ComisionDelServicio ComisionDelServicio = new ComisionDelServicio();
        public ContribucionGubernamental ContribucionGubernamental = new ContribucionGubernamental();
        public ImpuestosTrasladadosdelServicio ImpuestosTrasladadosdelServicio = new ImpuestosTrasladadosdelServicio();

        public void setFormaPagoServ(string FormaPagoServ)
        {
            this.FormaPagoServ = FormaPagoServ;
        }

        public string getFormaPagoServ()
        {
            return this.FormaPagoServ;
        }

        /// <summary>
        /// String and string name the same type, so these accessors behave exactly like the string
        /// ones above.
        /// </summary>
        public void setTipoDeServ(String TipoDeServ)
        {
            this.TipoDeServ = TipoDeServ;
        }

        public String getTipoDeServ()
        {
            return this.TipoDeServ;
        }

        public void setSubTipServ(String SubTipServ)
        {
            this.SubTipServ = SubTipServ;
        }

        public String getSubTipServ()
        {
            return this.SubTipServ;
        }

        public void setRFCTerceroAutorizado(String RFCTerceroAutorizado)
        {
            this.RFCTerceroAutorizado = RFCTerceroAutorizado;
        }

        public String getRFCTerceroAutorizado()
        {
            return this.RFCTerceroAutorizado;
        }

        public void setFechaServ(DateTime FechaServ)
        {
            this.FechaServ = FechaServ;
        }

        public DateTime getFechaServ()
        {
            return this.FechaServ;
        }

        public void setPrecioServSinIVA(double PrecioServSinIVA)
        {
            this.PrecioServSinIVA = PrecioServSinIVA;
        }

        public double getPrecioServSinIVA()
        {
            return this.PrecioServSinIVA;
        }

        public ImpuestosTrasladadosdelServicio getImpuestosTrasladadosdelServicio()
        {
            return ImpuestosTrasladadosdelServicio;
        }

        /// <summary>
        /// Replaces the held object and returns the new reference; changes made earlier to the old
        /// object no longer show through this entry.
        /// </summary>
        public ImpuestosTrasladadosdelServicio setImpuestosTrasladadosdelServicio(ImpuestosTrasladadosdelServicio ImpuestosTrasladadosdelServicio)
        {
            return this.ImpuestosTrasladadosdelServicio = ImpuestosTrasladadosdelServicio;
        }

        public ContribucionGubernamental getContribucionGubernamental()
        {
            return ContribucionGubernamental;
        }

        public ContribucionGubernamental setContribucionGubernamental(ContribucionGubernamental ContribucionGubernamental)
        {
            return this.ContribucionGubernamental = ContribucionGubernamental;
        }

        public ComisionDelServicio getComisionDelServicio()
        {
            return ComisionDelServicio;
        }

        public ComisionDelServicio setComisionDelServicio(ComisionDelServicio ComisionDelServicio)
        {
            return this.ComisionDelServicio = ComisionDelServicio;
        }

    }
}
