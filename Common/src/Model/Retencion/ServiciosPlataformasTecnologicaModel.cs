/*
 * Holds the platform-services complement of a withholding document: periodicity, number of
 * services, totals before VAT, transferred and withheld VAT, withheld ISR, the VAT difference,
 * platform fees and government contributions, plus the list of per-service detail rows.
 */
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Common.src.Model.Retencion
{
    public class ServiciosPlataformasTecnologicaModel
    {
        public string Periodicidad { get; set; }
        /// <summary>
        /// Because NumServ is text, callers must convert it before counting with it.
        /// </summary>
        public string NumServ { get; set; } //entero
        public double MonTotServSIVA { get; set; }
        public double TotalIVATrasladado { get; set; }
        public double TotalIVARetenido { get; set; }
        public double TotalISRRetenido { get; set; }
        public double DifIVAEntregadoPrestServ { get; set; }
        public double MonTotalporUsoPlataforma { get; set; }
        public double MonTotalContribucionGubernamental { get; set; }
        /// <summary>
        /// UUID is a public field, not a property.
        /// </summary>
        public string UUID;
        public string Version { get; set; }
        /// <summary>
        /// The detail list starts null and ListaDetallesDelServicios reads and writes it directly,
        /// so a list must be assigned before rows are added.
        /// </summary>
        private List<DetalleDelServicioModel> DetallesDelServicios;

        public List<DetalleDelServicioModel> ListaDetallesDelServicios
        {
            get { return DetallesDelServicios; }
            set { DetallesDelServicios = value; }
        }
        public string Procedencia { get; set; }
    }
}
