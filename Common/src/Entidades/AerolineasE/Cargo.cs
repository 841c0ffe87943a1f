using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.AerolineasE
{
    /// <summary>
    /// One charge of the airline complement's other charges (table AerolineaCargos).
    /// </summary>
    [Table("AerolineaCargos")]
    public class Cargo
    {
        public string IdGuidCargo { get; set; }
        public string Codigo { get; set; }
        public double Importe { get; set; }
        public string IdGuidOtroCargo { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
