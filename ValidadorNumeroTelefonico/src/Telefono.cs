/*
 * Wraps the number text; a null value makes ConsultaTelefono.consulta throw before any request is
 * made.
 */
namespace ValidadorNumeroTelefonico.src
{
    public class Telefono
    {
        private string _telefono;       

        public Telefono(string telefono)
        {
            _telefono = telefono;
        }

        public string getTelefono()
        {
            return _telefono;
        }
       
    }
}
