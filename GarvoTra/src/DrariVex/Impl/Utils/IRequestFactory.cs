/*
 * Declares builders of Request objects: login takes credentials, one registration takes a record
 * object, and every other request takes a token.
 */
using DrariVex.Impl.Http;
namespace DrariVex.Impl.Utils
{
	public interface IRequestFactory
    {

        Request newLoginRequest(Credenciales csCredenciales);

        Request newContratacionRequest(string token);

        Request newContratacionAutoRequest(string token);

        /// <summary>
        /// Carries an action, a quantity and a consumption key.
        /// </summary>
        Request newConsumo(string token, GarvoTra.Enum.AccionConsumo accion, int cantidad, GarvoTra.Enum.ClaveConsumo claveConsumo);
        Request newRegistroContrataciones(GarvoTra.RegistroContrataciones registroContrataciones);

        Request newRegistroContratacionesCSRAU(string token);
    }
}
