/*
 * Holds a single charge as a code and a double amount, linked to its group of other charges
 * through IdGuidOtroCargo.
 */
namespace Common.src.Model.AerolineasM
{
    public class CargosModel
    {
        public string IdGuidCargo { get; set; }
        public string Codigo { get; set; }
        public double Importe { get; set; }
        public string IdGuidOtroCargo { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
