/*
 * Plain settable data for a contract registration passed to registroContrataciones. Every field is
 * a string; OrigenBusqueda starts as an empty string, while the others start null.
 */
namespace GarvoTra
{
    public class RegistroContrataciones
    {
        public string RFC { get; set; }
        public string RazonSocial { get; set; }
        public string Email { get; set; }
        public string TelefonoUno { get; set; }
        public string TelefonoDos { get; set; }
        public string NombreContacto { get; set; }
        public string Password { get; set; }
        public string RegimenFiscal { get; set; }
        public string UsoCFDI { get; set; }
        public string CodigoPostal { get; set; }
        public string OrigenBusqueda { get; set; } = "";
    }
}
