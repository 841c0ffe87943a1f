namespace Common.src.Model.AerolineasM
{
    /// <summary>
    /// Group of other charges, linked back to its airline by IdGuidAerolinea.
    /// </summary>
    public class OtrosCargosModel
    {
        public string IdGuidOtroCargo { get; set; }
        public double TotalOtrosCargos { get; set; }
        public string IdGuidAerolinea { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
