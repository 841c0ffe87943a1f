/*
 * Input models for a validation call and the reply body. RequestFactory sends only RFC, Nombre and
 * CodigoPostal as query parameters and uses Proxy when it is set. RawRespuesta receives the JSON
 * fields descripcion and codigo.
 */
namespace APIValidarRFCRegimenCodigoPostal.src.Models
{
    public class ParametrosValidarRFCRegimenCodigoPostal
    {
        public string RFC { get; set; }
        public string RegimenFiscal { get; set; }
        public string UsoCFDI { get; set; }
        public Proxy Proxy { get; set; }
        public string CodigoPostal { get; set; }
        public string Nombre { get; set; }
        public Usuario Usuario { get; set; }
    }

    public class Proxy
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public bool IsProxy { get; set; } = false;
    }


    public class RawRespuesta
    {
        public string descripcion { get; set; }
        public string codigo { get; set; }
    }

    public class Usuario
    {
        public string RFC { get; set; }
        public string Password { get; set; }
    }
}
