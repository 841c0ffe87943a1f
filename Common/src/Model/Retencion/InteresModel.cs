/*
 * Holds the interest complement of a withholding document, keyed by UUID: financial-system,
 * withdrawal and derivative flags as text, and real interest, nominal interest and loss as
 * doubles.
 */
using System;

namespace Common.src.Model.Retencion
{
    public class InteresModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        private string IdGuiRetencion { get; set; }
        public string SistFinanciero { get; set; }
        public string RetiroAORESRetInt { get; set; }
        public string OperFinancDerivad { get; set; }
        public double MontIntReal { get; set; }
        public double MontIntNominal { get; set; }
        public double Perdida { get; set; }
        public string Procedencia { get; set; }
    }
}
