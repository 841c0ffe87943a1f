// Replacements of the outside servers (stubs/Hosts): plain stand-ins for the sign-in/licence server
// (DRARIVEX_URL) and the registration server (BELVARO_URL) that ALWAYS refuse, whatever is asked: no setting,
// date or data file makes them accept.
namespace Hosts
{
    internal static class Rechazos
    {
        /// <summary>Sign-in, licence checks and seat use: 400 with the refusal the login window shows.</summary>
        public static Respuesta Licencia(Peticion peticion)
        {
            return Respuesta.Json(400, new { error = "Usuario o password incorrecto" });
        }

        /// <summary>Registration: ERRORPROCESO 301, the answer the client raises as a refusal.</summary>
        public static Respuesta Registro(Peticion peticion)
        {
            return Respuesta.Json(200, new { ERRORPROCESO = "301", MENSAJE = "El registro de cuentas no está disponible" });
        }
    }
}
