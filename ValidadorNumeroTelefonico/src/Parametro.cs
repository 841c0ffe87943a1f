/*
 * Input of one lookup: the number and the country sent as country_code.
 */
namespace ValidadorNumeroTelefonico.src
{
    public class Parametro
    {       
        public Telefono telefono { get; set; }

        public TipoPais tipoPais { get; set; }       
    }
}
