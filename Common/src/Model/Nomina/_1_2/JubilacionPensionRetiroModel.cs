/*
 * Holds one retirement or pension block as settable properties. The five double amounts read 0
 * when unset, so an absent amount cannot be told apart from zero, and the string keys stay null.
 */
namespace Common.src.Model.Nomina._1_2
{
    /// <summary>
    /// Retirement or pension payment of a Nómina 1.2 receipt (entity
    /// AccesoDatos.Entities.Nomina.Nomina12.JubilacionPensionRetiro).
    /// </summary>
    public class JubilacionPensionRetiroModel
    {
        public string UUID { get; set; }
        public double TotalUnaExhibicion { get; set; }
        public double TotalParcialidad { get; set; }
        public double MontoDiario { get; set; }
        public double IngresoAcomulable { get; set; }
        public double IngresoNoAcomulable { get; set; }
        public string IdGuidPercepciones { get; set; }
        public string Procedencia { get; set; }
    }
}
