/*
 * Service error block; Consulta reads code to pick the exception and uses info as its message.
 */
namespace ValidadorNumeroTelefonico.src
{
    public class Error
    {
        public string code { get; set; }

        public string type { get; set; }

        public string info { get; set; }
    }
}
