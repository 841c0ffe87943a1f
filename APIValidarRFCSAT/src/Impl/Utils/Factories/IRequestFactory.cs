/*
 * Builds the HTTP Request that EstatusRFCImpl sends for a given set of validation parameters.
 */
using APIValidarRFCSAT.src.Impl.Http;
using APIValidarRFCSAT.src.Models_;

namespace APIValidarRFCSAT.src.Impl.Utils.Factories
{
    public interface IRequestFactory 
    {
        Request newRequest(ParametrosValidar parametros);
    }
}
