/*
 * Holds the top level of a ServiciosPlataformasTecnologicas complement: Version, Periodicidad and
 * NumServ strings, seven double totals, and one Servicios that owns the DetallesDelServicio
 * entries. The scalar values are auto-properties with void setters and getters. None of the totals
 * is computed from the service entries, and nothing here compares them with those entries.
 */
using System;


namespace CFDI.src.Complementos.ServiciosPlataformasTecnologicas
{
    public class ServiciosPlataformasTecnologicas
    {
        public string Version { get; set; }
        public string Periodicidad { get; set; }
        /// <summary>
        /// NumServ is a string, not a count taken from Servicios, so adding entries does not change
        /// it; for example, three added entries leave NumServ at whatever was last set.
        /// </summary>
        public string NumServ { get; set; }
        /// <summary>
        /// Each total defaults to 0 and holds exactly the double passed to its setter.
        /// </summary>
        public double MonTotServSIVA { get; set; }
        public double TotalIVATrasladado { get; set; }
        public double TotalIVARetenido { get; set; }
        public double TotalISRRetenido { get; set; }
        public double DifIVAEntregadoPrestServ { get; set; }
        public double MonTotalporUsoPlataforma { get; set; }
        public double MonTotalContribucionGubernamental { get; set; }
        /// <summary>
        /// Created with the instance and private, so it is reached only through getServicios and
        /// setServicios; new entries are added with getServicios().addDetallesDelServicio.
        /// </summary>
        private Servicios Servicios = new Servicios();

        public void setVersion(string version)
        {
            this.Version = version;
        }

        public string getVersion()
        {
            return this.Version;
        }

        public void setPeriodicidad(String Periodicidad)
        {
            this.Periodicidad = Periodicidad;
        }

        public string getPeriodicidad()
        {
            return this.Periodicidad;
        }

        public void setNumServ(String NumServ)
        {
            this.NumServ = NumServ;
        }

        public string getNumServ()
        {
            return this.NumServ;
        }

        public void setMonTotServSIVA(double MonTotServSIVA)
        {
            this.MonTotServSIVA = MonTotServSIVA;
        }

        public double getMonTotServSIVA()
        {
            return this.MonTotServSIVA;
        }

        public void setTotalIVATrasladado(double TotalIVATrasladado)
        {
            this.TotalIVATrasladado = TotalIVATrasladado;
        }

        public double getTotalIVATrasladado()
        {
            return this.TotalIVATrasladado;
        }

        public void setTotalIVARetenido(double TotalIVARetenido)
        {
            this.TotalIVARetenido = TotalIVARetenido;
        }

        public double getTotalIVARetenido()
        {
            return this.TotalIVARetenido;
        }

        public void setTotalISRRetenido(double TotalISRRetenido)
        {
            this.TotalISRRetenido = TotalISRRetenido;
        }

        public double getTotalISRRetenido()
        {
            return this.TotalISRRetenido;
        }

        public void setDifIVAEntregadoPrestServ(double DifIVAEntregadoPrestServ)
        {
            this.DifIVAEntregadoPrestServ = DifIVAEntregadoPrestServ;
        }

        public double getDifIVAEntregadoPrestServ()
        {
            return this.DifIVAEntregadoPrestServ;
        }

        public void setMonTotalporUsoPlataforma(double MonTotalporUsoPlataforma)
        {
            this.MonTotalporUsoPlataforma = MonTotalporUsoPlataforma;
        }

        public double getMonTotalporUsoPlataforma()
        {
            return this.MonTotalporUsoPlataforma;
        }

        public void setMonTotalContribucionGubernamental(double MonTotalContribucionGubernamental)
        {
            this.MonTotalContribucionGubernamental = MonTotalContribucionGubernamental;
        }

        public double getMonTotalContribucionGubernamental()
        {
            return this.MonTotalContribucionGubernamental;
        }

        /// <summary>
        /// Replaces the whole Servicios and returns it, so entries added to the previous one are no
        /// longer reachable from this object; passing null makes getServicios return null.
        /// </summary>
        public Servicios setServicios(Servicios servicios)
        {
            return this.Servicios = servicios;
        }

        /// <summary>
        /// Returns the held object itself, not a copy, so entries added through it are kept here.
        /// </summary>
        public Servicios getServicios() 
        {
            return this.Servicios;
        }
    }
}
