using APIBouzonTributariaSAT.src.Models;

namespace APIBouzonTributariaSAT.src.Impl.Utils.Factories
{
    /// <summary>
    /// Builds the requests of the CSF and compliance-opinion service; it sends nothing.
    /// </summary>
    public interface IRequestDescargaCsfOcFactory
    {
        RequestDescargaCsfOc solicitudCSFRequest(CredencialesAuthModel CS, CredencialesSATModel SAT, Parametros parametros);
        RequestDescargaCsfOc solicitudOCRequest(CredencialesAuthModel CS, CredencialesSATModel SAT, Parametros parametros);
        RequestDescargaCsfOc verificarRequest(string id, Parametros parametrosCS);
        RequestDescargaCsfOc solicitudArchivoCsfRequest(string id, Parametros parametrosCS);
        RequestDescargaCsfOc solicitudArchivoOcRequest(string id, Parametros parametrosCS);
    }
}
