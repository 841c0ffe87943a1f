using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.AerolineasE
{
    /// <summary>
    /// Airline complement of a CFDI (table Aerolineas).
    /// </summary>
    [Table("Aerolineas")]
    public class Aerolinea
    {
        public string IdGuidAerolinea { get; set; }
        public string Version { get; set; }
        public double TUA { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
