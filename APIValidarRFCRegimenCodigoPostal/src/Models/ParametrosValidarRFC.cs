/*
 * Holds rfc, nombre and domicilio_fiscal as strings, each starting as empty.
 */
namespace APIValidarRFCRegimenCodigoPostal.src.Models
{
    public class ParametrosValidarRFC
    {
        public string rfc { get; set; } = "";
        public string nombre { get; set; } = "";
        public string domicilio_fiscal { get; set; } = "";


    }
}
