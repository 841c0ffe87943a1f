/*
 * Exposes a parsed service reply through IValidarRFCRegimenCodigoPostal. A null RawRespuesta,
 * which Json.NET returns for a body of null, is replaced by an empty one, so both getters then
 * return null.
 */
using APIValidarRFCRegimenCodigoPostal.src.Models;

namespace APIValidarRFCRegimenCodigoPostal.src.Impl
{
    public class ValidarRFCRegimenCodigoPostal : IValidarRFCRegimenCodigoPostal
    {
        private RawRespuesta _rawRespuesta;

        public ValidarRFCRegimenCodigoPostal(RawRespuesta rawRespuesta)
        {
            _rawRespuesta = (rawRespuesta != null) ? rawRespuesta: new RawRespuesta();
        }

        public string getMensaje()
        {
            return _rawRespuesta.descripcion;
        }

        public string getCodigo()
        {
            return _rawRespuesta.codigo;
        }
    }
}
