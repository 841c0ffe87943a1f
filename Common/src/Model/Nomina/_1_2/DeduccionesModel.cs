/*
 * Holds the deduction group of a 1.2 payroll as stored totals and a sequence of lines. It has no
 * methods, so its totals are whatever callers assign.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Nomina._1_2
{
    public class DeduccionesModel
    {
        public String UUID { get; set; }
        public Double TotalOtrasDeducciones { get; set; }
        public Double TotalImpuestosRetenidos { get; set; }
        public IEnumerable<DeduccionModel> DeduccionModel { get; set; }
        public String IdGuidDeducciones { get; set; }
        public String IdGuidNomina { get; set; }
        public string Procedencia { get; set; }
    }
}
