/*
 * Holds a payroll severance record: total paid, years of service, last ordinary monthly salary,
 * and accumulable and non-accumulable income, tied to a perceptions GUID.
 */
namespace Common.src.Model.Nomina._1_2
{
    public class SeparacionIndemnizacionModel
    {
        public string UUID { get; set; }
        public double TotalPagado { get; set; }
        public int NumeroAnoServicio { get; set; }
        public double UltimoSueldoMensualOrdinario { get; set; }
        public double IngresoAcomulable { get; set; }
        public double IngresoNoAcoumulable { get; set; }
        public string IdGuidPercepciones { get; set; }
        public string Procedencia { get; set; }
    }
}
