/*
 * Countries accepted; the member name is sent as the country_code query value.
 */
namespace ValidadorNumeroTelefonico.src
{
    public enum TipoPais
    {
        MX     
    }
}
