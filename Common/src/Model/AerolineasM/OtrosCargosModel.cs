namespace Common.src.Model.AerolineasM
{
    /// <summary>
    /// Group of other charges; the link back to its airline cannot be set from outside.
    /// </summary>
    public class OtrosCargosModel
    {
        public string IdGuidOtroCargo { get; set; }
        public double TotalOtrosCargos { get; set; }
        /// <summary>
        /// Private, so this group cannot be tied to an AerolineaModel from outside the class.
        /// </summary>
        private string IdGuidAerolinea { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
