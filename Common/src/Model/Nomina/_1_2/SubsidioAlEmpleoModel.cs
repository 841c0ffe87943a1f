/*
 * Holds the employment subsidy caused, as a double, tied to an other-payment GUID and UUID.
 */
namespace Common.src.Model.Nomina._1_2
{
    public class SubsidioAlEmpleoModel
    {
        public string UUID { get; set; }
        public double SubsidioCausado { get; set; }
        public string IdGuidOtroPago { get; set; }
        public string Procedencia { get; set; }
    }
}
