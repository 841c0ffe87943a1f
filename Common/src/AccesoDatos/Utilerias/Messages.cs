/*
 * Builds the Spanish log and error texts used around data-access actions. Every method only joins
 * strings and keeps no state, so callers can use them in any order. A null value argument joins as
 * an empty string, which leaves only the spaces around it.
 */
using System;
using System.Data.SqlClient;

namespace AccesoDatos.Utilerias
{
    public class Messages
    {

        public static string TTIMEOUT_EXCEPTION(TimeoutException ex, string value = null)
        {
            return "Algo salió mal dentro de la acción add " + value + " " + ex.Message;
        }
        public static string SQL_EXCEPTION(SqlException ex, string value = null)
        {
            return "Algo salió mal dentro de la acción add " + value + " " + ex.Message;
        }
        /// <summary>
        /// Puts two spaces between accion and value, so accion "update", value "Clientes" and
        /// message "timeout" give "Algo salió mal dentro de la acción update  Clientes timeout".
        /// </summary>
        public static string SQL_EXCEPTION_Accion(SqlException ex, string value = null,string accion= "")
        {
            return "Algo salió mal dentro de la acción " + accion +"  "+ value + " " + ex.Message;
        }
        public static string
            EXCEPTION(Exception ex, string value = null)
        {
            return "Algo salió mal dentro de la acción add " + value + " " + ex.Message;
        }
        /// <summary>
        /// A two-argument call such as EXCEPTION(ex, "Clientes") binds to the overload above,
        /// because that one needs no default filled in. The second argument then becomes value and
        /// the text says "acción add". Pass all three arguments to reach this overload.
        /// </summary>
        public static string
           EXCEPTION(Exception ex,string accion, string value = null)
        {
            return "Algo salió mal dentro de la acción " +  accion +" "+  value + " " + ex.Message;
        }

        public static string CONEXION_CLOSE(string value = null)
        {
            return "Cerrando la conexión " + value;
        }


        public static string add(string value)
        {
            return "Obteniendo todos los datos de los " + value + " de la base de datos.";

        }


        public static string DELETE_ALL(string value)
        {

            return $"Eliminando todos los datos de {value} de la base de datos.";
        }




        public static string DELETE(string value)
        {
            return "Eliminando los datos de " + value + " de la base de datos.";
        }

        public static string SELECT_ALL(string value)
        {

            return "Obteniendo  todos los datos de " + value + " de la base de datos.";

        }

        public static string FIND_ONE(string value)
        {
            return "Busqueda por objeto exitosa " + value + " ";
        }

        public static string UPDATE(string value)
        {
            return "Actualizando los datos de " + value + " ";
        }

    }
}
