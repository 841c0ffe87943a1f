/*
 * Holds one airline record's identifiers, version and totals as plain settable properties, with
 * the monetary amounts stored as double.
 */
namespace Common.src.Model.AerolineasM
{
    public class AerolineaModel
    {
        public string IdGuidAerolinea { get; set; }
        public string Version { get; set; }
        public double TUA { get; set; }
        public double TotalOtrosCargos { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
