/*
 * Holds the period a withholding document covers: start month, end month and fiscal year, all as
 * strings, keyed by UUID.
 */
namespace Common.src.Model.Retencion
{
    public class PeriodoModel
    {
        public string UUID { get; set; }
        private string IdGuiRetencion { get; set; }
        public string MesIni { get; set; }
        public string MesFin { get; set; }
        public string Ejercicio { get; set; }
        public string Procedencia { get; set; }
    }
}
