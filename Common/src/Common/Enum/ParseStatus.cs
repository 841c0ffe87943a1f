using System;

namespace Common.Enum
{
    public class ParseStatus
    {

        public static string parseListadoSATToSql(string status)
        {
            string retorno = "";
            switch (status)
            {
                case "VIGENTES":
                    retorno = "VIGENTE";
                    break;
                case "CANCELADOS":
                    retorno = "CANCELADO";
                    break;
                case "SIN_ESTATUS":
                    retorno = "SIN_ESTATUS";
                    break;
                case "TODOS":
                    retorno = "";
                    break;
            }
            return retorno;
        }

        public static string parseNumeroToEstatus(string numero)
        {
            string retorno = "";
            // ToUpper lets "vigente" match, but a null numero throws a NullReferenceException
            // here. A code such as "2" reaches the default and gives SIN_ESTATUS.
            switch (numero.ToUpper())
            {
                case "1":
                    retorno = "VIGENTE";
                    break;
                case "0":
                    retorno = "CANCELADO";
                    break;
                case "VIGENTE":
                    retorno = "VIGENTE";
                    break;
                case "CANCELADO":
                    retorno = "CANCELADO";
                    break;
                default:
                    retorno = "SIN_ESTATUS";
                    break;
            }
            return retorno;
        }

        public static string parseNumeroToEstatusFIEL(string numero)
        {
            string retorno = "";
            switch (numero)
            {
                case "1":
                    retorno = "VIGENTE";
                    break;
                case "0":
                    retorno = "CANCELADO";
                    break;
                default:

                    retorno = "TODOS";
                    break;
            }
            return retorno;
        }


        public static Status ParseStatusDbToEnum(string status)
        {
            Status retorno = Status.TODOS;
            switch (status?.ToLower())
            {
                case "vigente":
                    retorno = Status.VIGENTE;
                    break;
                case "cancelado":
                    retorno = Status.CANCELADO;
                    break;
                default:
                    retorno = Status.TODOS;
                    break;
            }
            return retorno;
        }

        public static string parseEnumToString(Status status)
        {
            string retorno = "";

            switch (status)
            {
                case Status.VIGENTE:
                    retorno = "vigente";
                    break;
                case Status.CANCELADO:
                    retorno = "cancelado";
                    break;
                default:
                    retorno = "";
                    break;
            }

            return retorno;
        }

        public static string parseEnumToNumero(Status status)
        {
            string retorno = "";

            switch (status)
            {
                case Status.VIGENTE:
                    retorno = "1";
                    break;
                case Status.CANCELADO:
                    retorno = "0";
                    break;
                case Status.TODOS:
                    retorno = null;
                    break;
                default:
                    retorno = "";
                    break;
            }

            return retorno;
        }
    }
}
