/*
 * Helpers for checking a database connection: validarConexion hands its argument back unchanged,
 * and validarConexionBool tries to open the connection and then closes it.
 */
using System;
using System.Data;

namespace Common.src.Utilerias
{
    public class ConexionDbUtils
    {
        public static IDbConnection validarConexion(IDbConnection dbConnexion)
        {
            return dbConnexion;
        }

        /// <summary>
        /// Returns true only if Open succeeds; on failure it throws an ArgumentException carrying
        /// the original message instead of returning false. The finally block closes the connection
        /// on both paths, so the caller gets it back closed.
        /// </summary>
        public static  bool validarConexionBool(IDbConnection dbConnexion)
        {
            bool response = false;

            try
            {
                   dbConnexion.Open();
                   response = true;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al conectarse a la base de datos:\n" + ex.Message);

            }
            finally
            {
                dbConnexion.Close();
            }

            return response;
        }
    }
}
