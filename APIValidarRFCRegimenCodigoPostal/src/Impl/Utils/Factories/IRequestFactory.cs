/*
 * Contract for turning credentials and validation parameters into a ready Request, implemented by
 * RequestFactory.
 */
using APIValidarRFCRegimenCodigoPostal.src.Impl.Http;
using APIValidarRFCRegimenCodigoPostal.src.Models;

namespace APIValidarRFCRegimenCodigoPostal.src.Impl.Utils.Factories
{
    public interface IRequestFactory
    {
        Request newRequest(Credenciales csCredenciales, ParametrosValidarRFCRegimenCodigoPostal parametros);
    }
}
