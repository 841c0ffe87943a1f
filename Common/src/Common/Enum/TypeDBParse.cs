/*
 * Maps the TypeDB enum to a name string and back again. Any value that is not recognized falls
 * back to Sqlite in both directions.
 */
using System;

namespace Common.Enum {
    public class TypeDBParse {

        public static string TypeDbParseToString(TypeDB typeDb) {
            string typeDBString = "";
            switch (typeDb) {
                case TypeDB.Sqlite:
                    typeDBString = "Sqlite";
                    break;
                case TypeDB.Mysql:
                    typeDBString = "Mysql";
                    break;
                case TypeDB.SqlServer:
                    typeDBString = "SqlServer";
                    break;
                case TypeDB.Oracle:
                    typeDBString = "Oracle";
                    break;

                // Any value outside the four listed cases is reported as "Sqlite".
                default:
                    typeDBString = "Sqlite";
                    break;
            }

            return typeDBString;
        }

        public static TypeDB TypeDbParseStringToObject(string typeDb) {

            TypeDB typeDBreturn = TypeDB.Sqlite;

            // Matching ignores case, so "MySQL" maps to Mysql. A null argument throws here,
            // because ToLower is called on it before any check.
            switch (typeDb.ToLower()) {
                case "sqlite":
                    typeDBreturn = TypeDB.Sqlite;
                    break;
                case "mysql":
                    typeDBreturn = TypeDB.Mysql;
                    break;
                case "sqlserver":
                    typeDBreturn = TypeDB.SqlServer;
                    break;

                // Strings with no case here, "oracle" among them, resolve to Sqlite.
                default:
                    typeDBreturn = TypeDB.Sqlite;
                    break;
            }

            return typeDBreturn;
        }
    }
}
