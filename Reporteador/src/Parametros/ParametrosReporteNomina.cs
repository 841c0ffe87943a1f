/*
 * Pairs a comprobante with payroll models from Nomina._1_1 and Nomina._1_2, both named
 * NominaModel, hence full qualification.
 */
using Common.src.Model;
using Common.src.Model.Impuestos_locales;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteNomina
    {
        public ComprobanteModel Comprobante { get; set; }
        public Common.src.Model.Nomina._1_1.NominaModel Nomina11 { get; set; }
        public Common.src.Model.Nomina._1_2.NominaModel Nomina12 { get; set; }
    }
}
