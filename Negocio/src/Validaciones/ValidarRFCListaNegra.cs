/*
 * Exposes a read-only validity flag and message, which start as false and an empty string.
 */
using BlackList;
using SolsaRen.src.Model;

namespace Negocio.src.Validaciones
{
    public class ValidarRFCListaNegra
    {
        private bool isValido = false;
        private string mensaje = "";

        public ValidarRFCListaNegra()
        {
            
        }

        public void validar()
        {

        }

        public string Mensaje { get => mensaje;}
        public bool IsValido { get => isValido;}
    }
}
