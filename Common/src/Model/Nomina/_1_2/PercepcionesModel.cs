/*
 * Holds the perception group of a 1.2 payroll: stored totals by category and taxability, a
 * sequence of lines, a parallel report sequence, optional retirement and separation detail, and an
 * overtime list. It has no sum methods, so the totals are whatever callers assign.
 */
using System;
using System.Collections.Generic;
using Common.src.Model.Nomina._1_2.Reportes;

namespace Common.src.Model.Nomina._1_2
{
    public class PercepcionesModel
    {
        public String UUID { get; set; }
        /// <summary>
        /// Starts as an empty list so it can be enumerated before assignment; PercepcionesReporte
        /// has no default and stays null.
        /// </summary>
        public IEnumerable<PercepcionModel> Percepciones { get; set; } = new List<PercepcionModel>();
        public IEnumerable<PercepcionReporteModel> PercepcionesReporte { get; set; }
        public Double TotalSueldos { get; set; }
        public Double TotalSeparacionIndemizacion { get; set; }
        public Double TotalJubilacionPensionRetiro { get; set; }
        public Double TotalGravado { get; set; }
        public Double TotalExento { get; set; }


        public JubilacionPensionRetiroModel JubilacionPensionRetiro { get; set; }
        public  List<HorasExtraModel> HorasExtras { get; set; }
        public SeparacionIndemnizacionModel SeparacionIndemnizacion { get; set; }
        public  string IdGuidPercepciones { get; set; }
        public  string IdGuidNomina { get; set; }
        public string Procedencia { get; set; }
        
    }
}
