using System;
using System.Net.NetworkInformation;

namespace Common.src.Utilerias
{
    /// <summary>
    /// Checks that the machine has a usable network before a call goes out. The "Throw" form fails
    /// with a message for the user; the "2" forms only answer.
    /// </summary>
    public class VerificarConexion
    {
        public static bool IsConexionThrowNullConnection()
        {
            if (!IsConexionThrowNullConnection2())
            {
                throw new Exception("No hay conexión a internet, verifique su red e intente de nuevo.");
            }
            return true;
        }

        public static bool IsConexionThrowNullConnection2()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// The licence service is reached through the same network, so the same check applies.
        /// </summary>
        public static bool IsConexionDrariVexThrowNullConnection2()
        {
            return IsConexionThrowNullConnection2();
        }
    }
}
