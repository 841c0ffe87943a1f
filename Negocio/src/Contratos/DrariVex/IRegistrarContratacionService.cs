/*
 * Registrar takes a RegistroContratacionesModel and returns a bool, and getMensaje returns a
 * string.
 */
using Common.src.Model.DrariVex;

namespace Negocio.src.Contratos.DrariVex
{

    public interface IRegistrarContratacionService
    {
        bool Registrar(RegistroContratacionesModel registroContratacionesModel);

        string getMensaje();
    }
}
