/*
 * Registration form data as plain strings: RFC, password and its repetition, company name,
 * contact, email, phone numbers, tax regime, CFDI use and postal code; this class does not compare
 * Password with RepetPassword.
 */
namespace Common.src.Model.DrariVex
{
    public class RegistroContratacionesModel
    {
        public string RFC { get; set; }
        public string Password { get; set; }
        public string RepetPassword { get; set; }
        public string RAZONSOCIAL { get; set; }
        public string Contacto { get; set; }
        public string Email { get; set; }
        public string TelefonoOficina { get; set; }
        public string NumeroCelular { get; set; }
        public string ORIGENBUSQUEDA { get; set; }
        public string RegimenFiscal { get; set; }
        public string UsoCFDI { get; set; }
        public string CodigoPostal { get; set; }
    }
}
