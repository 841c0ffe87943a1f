using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.AerolineasE
{
    /// <summary>
    /// Other charges node of the airline complement (table AerolineaOtrosCargos).
    /// </summary>
    [Table("AerolineaOtrosCargos")]
    public class OtroCargo
    {
        public string IdGuidOtroCargo { get; set; }
        public double TotalOtrosCargos { get; set; }
        public string IdGuidAerolinea { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
