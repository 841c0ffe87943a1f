/*
 * Read-only view of a validation result: its message and code.
 */
namespace APIValidarRFCRegimenCodigoPostal.src.Impl
{
    public interface IValidarRFCRegimenCodigoPostal
    {
        string getMensaje();
        string getCodigo();
    }
}
