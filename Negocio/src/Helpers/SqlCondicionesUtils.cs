/*
 * Turns `ParametrosBusquedaSQL` into the tail of a SQL query: an optional WHERE condition, the
 * ORDER BY text, and, for metadata only, a LIMIT clause. `convertParametrosBusquedaSQToSqlWhere`
 * picks a builder type from `TipoProcedencia`, wraps the parameters in it, and hands it to the
 * matching `convert…ToSqlWhere`. Listing variants read the builder's `BusquedaAvanzada` through a
 * `convertObject…ToListString` helper, which yields zero or one condition. Catalog-style variants
 * use only the builder's `OrderByListado` plus the caller's `orderBy`. The pieces are joined
 * without added spacing, so each piece must carry its own leading space or keyword.
 */
using Common.src.Model.Parametros;
using Negocio.src.Builder;
using Negocio.src.Builder.ParametroSql;
using System;
using System.Collections.Generic;

namespace Negocio.src.Helpers
{
    public class SqlCondicionesUtils
    {
        /// <summary>
        /// In this MySQL-style LIMIT, the first value is the number of rows to skip and the second
        /// is the maximum number of rows to return. For example, desde 20 and hasta 10 give " LIMIT
        /// 20,10 ".
        /// </summary>
        private static string LIMIT_DESDE_HASTA = " LIMIT {0},{1} "; //LIMIT DESDE:HASTA
                                                                     //CONSTANTES DE CONSTRUCTORUTIL
        private static string SQL_WHERE = " WHERE ";
        /// <summary>
        /// Joins every condition after the first. `SQL_WHERE` and `SQL_AND` both carry spaces on
        /// each side, so they can be concatenated directly.
        /// </summary>
        private static string SQL_AND = " AND ";

        /// <summary>
        /// Only the Metadatos branch forwards `desde` and `hasta`. The other listing branches pass
        /// 0, 0, and the catalog-style branches take no paging arguments, so none of them produce a
        /// LIMIT clause. A null argument throws when `TipoProcedencia` is read.
        /// </summary>
        public static string convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null,
            int desde = 0, int hasta = 0)
        {
            string sqlWhere = "";

            switch (ParametrosBusquedaSQL.TipoProcedencia)
            {
                case Common.src.Enum.TipoProcedencia.LISTADO_TODOS:
                    // Explicit zeros here mean paging requested by the caller is dropped for this
                    // listing type.
                    sqlWhere = convertParametrosBusquedaSQLListadoTodosToSqlWhere(new ParametrosSqlListadoTodosBuilder(ParametrosBusquedaSQL), orderBy, 0, 0);
                    break;
                case Common.src.Enum.TipoProcedencia.LISTADO_SAT:
                    sqlWhere = convertParametrosBusquedaSQLListadoSATToSqlWhere(new ParametrosBusquedaSqlListadoSATBuilder(ParametrosBusquedaSQL), orderBy, 0, 0);
                    break;
                case Common.src.Enum.TipoProcedencia.LISTADO_LOCAL:
                    sqlWhere = convertParametrosBusquedaSQLListadoLocalToSqlWhere(new ParametrosBusquedaSqlListadoLocalBuilder(ParametrosBusquedaSQL), orderBy, 0, 0);
                    break;
                case Common.src.Enum.TipoProcedencia.Retenciones:
                    sqlWhere = convertParametrosBusquedaSQLListadoRetencionToSqlWhere(new ParametrosSqlListadoRetencionBuilder(ParametrosBusquedaSQL), orderBy, 0, 0);
                    break;
                case Common.src.Enum.TipoProcedencia.CatalogoCliente:
                    // This branch and the other catalog-style branches below ignore
                    // `BusquedaAvanzada` completely; only ordering text reaches the result.
                    sqlWhere = convertParametrosBusquedaSQLListadoCatalogosToSqlWhere(new ParametrosBusquedaSQLCatalogosCliente(ParametrosBusquedaSQL), orderBy);
                    break;
                case Common.src.Enum.TipoProcedencia.CatalogoEmpleados:
                    sqlWhere = convertParametrosBusquedaSQLListadoCatalogosEmpleadosToSqlWhere(new ParametrosBusquedaSQLCatalogosEmpleados(ParametrosBusquedaSQL), orderBy);
                    break;
                case Common.src.Enum.TipoProcedencia.CatalogoProveedores:
                    sqlWhere = convertParametrosBusquedaSQLListadoCatalogosProveedorToSqlWhere(new ParametrosBusquedaSQLCatalogosProveedor(ParametrosBusquedaSQL), orderBy);
                    break;
                case Common.src.Enum.TipoProcedencia.ComprobantePagos:
                    sqlWhere = convertParametrosBusquedaSQLListadoComplentoPagosToSqlWhere(new ParametrosBusquedaSqlListadoComprobantePagosBuilder(ParametrosBusquedaSQL), orderBy);
                    break;
                case Common.src.Enum.TipoProcedencia.Metadatos:
                    // The only branch that can add a LIMIT clause.
                    sqlWhere = convertParametrosBusquedaSQLListadoMetadataToSqlWhere(new ParametrosBusquedaSqlListadoMetadatosBuilder(ParametrosBusquedaSQL), orderBy, desde, hasta);
                    break;
                case Common.src.Enum.TipoProcedencia.ListaNegra:
                    sqlWhere = convertParametrosBusquedaSQLListadoListaNegraToSqlWhere(new ParametrosBusquedaSQLListaNegraBuilder(ParametrosBusquedaSQL), orderBy);
                    break;
                case Common.src.Enum.TipoProcedencia.CatalogoLogos:
                    sqlWhere = convertParametrosBusquedaSQLListadoCatalogosLogosToSqlWhere(new ParametrosBusquedaSQLCatalogosLogo(ParametrosBusquedaSQL), orderBy);
                    break;
                default:
                    // Any `TipoProcedencia` not listed above throws a plain `Exception`, so a new
                    // listing type needs its own case here.
                    throw new Exception("Tipo de listado no permitido.");
            }
            return sqlWhere;
        }

        /// <summary>
        /// Public, so it can be called directly. Its `desde` and `hasta` parameters are never read,
        /// and `sqlLimit` stays empty, so this path never emits a LIMIT clause.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoTodosToSqlWhere(ParametrosSqlListadoTodosBuilder ParametrosBusquedaSQL, string orderBy = null,
            int desde = 0, int hasta = 0)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            // Holds at most one entry, because `convertStringToList` adds only the single
            // `BusquedaAvanzada` string.
            List<string> condicionesSQL = convertObjectParametrosSqlListadoTodosBuilderToListString(ParametrosBusquedaSQL);
            //obtenemos todos los parametros del objeto y seteamos las demas condiciones SQL
            for (int i = 0; i < condicionesSQL.Count; i++)
            {
                // The first condition opens the WHERE clause, so an empty list leaves the result
                // with no WHERE at all.
                if (i == 0)
                {
                    sqlWhere = SQL_WHERE + condicionesSQL[i].ToString();
                }
                else
                {
                    // Later conditions would be prefixed with AND. With a list of at most one
                    // entry, this branch is not reached.
                    sqlBusqueda = SQL_AND + condicionesSQL[i].ToString();
                }
            }

            //ordenamos por
            orderByAux = ParametrosBusquedaSQL.OrderByListado + orderBy;
            // A null `orderBy` contributes nothing, because C# concatenation treats null as empty.
            // Example: condition "x = 1" with `OrderByListado` " ORDER BY a" gives " WHERE x = 1
            // ORDER BY a".
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        public static string convertParametrosBusquedaSQLListadoSATToSqlWhere(ParametrosBusquedaSqlListadoSATBuilder ParametrosBusquedaSQL, string orderBy = null,
    int desde = 0, int hasta = 0)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            List<string> condicionesSQL = convertObjectParametrosSqlListadoSatBuilderToListString(ParametrosBusquedaSQL);
            //obtenemos todos los parametros del objeto y seteamos las demas condiciones SQL
            for (int i = 0; i < condicionesSQL.Count; i++)
            {
                if (i == 0)
                {
                    sqlWhere = SQL_WHERE + condicionesSQL[i].ToString();
                }
                else
                {
                    sqlBusqueda = SQL_AND + condicionesSQL[i].ToString();
                }
            }

            //ordenamos por
            orderByAux = ParametrosBusquedaSQL.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        public static string convertParametrosBusquedaSQLListadoRetencionToSqlWhere(ParametrosSqlListadoRetencionBuilder ParametrosBusquedaSQL, string orderBy = null,
    int desde = 0, int hasta = 0)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            List<string> condicionesSQL = convertObjectParametrosSqlListadoRetencionBuilderToListString(ParametrosBusquedaSQL);
            //obtenemos todos los parametros del objeto y seteamos las demas condiciones SQL
            for (int i = 0; i < condicionesSQL.Count; i++)
            {
                if (i == 0)
                {
                    sqlWhere = SQL_WHERE + condicionesSQL[i].ToString();
                }
                else
                {
                    sqlBusqueda = SQL_AND + condicionesSQL[i].ToString();
                }
            }

            //ordenamos por
            orderByAux = ParametrosBusquedaSQL.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        public static string convertParametrosBusquedaSQLListadoLocalToSqlWhere(ParametrosBusquedaSqlListadoLocalBuilder ParametrosBusquedaSQL, string orderBy = null,
    int desde = 0, int hasta = 0)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            List<string> condicionesSQL = convertObjectParametrosSqlListadoLocalBuilderToListString(ParametrosBusquedaSQL);
            //obtenemos todos los parametros del objeto y seteamos las demas condiciones SQL
            for (int i = 0; i < condicionesSQL.Count; i++)
            {
                if (i == 0)
                {
                    sqlWhere = SQL_WHERE + condicionesSQL[i].ToString();
                }
                else
                {
                    sqlBusqueda = SQL_AND + condicionesSQL[i].ToString();
                }
            }

            //ordenamos por
            orderByAux = ParametrosBusquedaSQL.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        /// <summary>
        /// Catalog variants never build WHERE or LIMIT text. The result is just `OrderByListado`
        /// followed by `orderBy`, and it is an empty string when both are null or empty.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoCatalogosToSqlWhere(ParametrosBusquedaSQLCatalogosCliente parametrosBusquedaSQLCatalogos, string orderBy)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            orderByAux = parametrosBusquedaSQLCatalogos.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }
        /// <summary>
        /// Same shape as the client catalog variant: only the ordering text is returned.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoCatalogosEmpleadosToSqlWhere(ParametrosBusquedaSQLCatalogosEmpleados parametrosBusquedaSQLCatalogos, string orderBy)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            orderByAux = parametrosBusquedaSQLCatalogos.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }
        /// <summary>
        /// Payment-complement listings also return only the ordering text, with no search
        /// condition.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoComplentoPagosToSqlWhere(ParametrosBusquedaSqlListadoComprobantePagosBuilder parametrosBusquedaSQLCatalogos, string orderBy)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            orderByAux = parametrosBusquedaSQLCatalogos.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        /// <summary>
        /// Only ordering text is returned, taken from the ListaNegra builder.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoListaNegraToSqlWhere(ParametrosBusquedaSQLListaNegraBuilder parametrosBusquedaSQLCatalogos, string orderBy)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            orderByAux = parametrosBusquedaSQLCatalogos.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        /// <summary>
        /// Only ordering text is returned, taken from the proveedor catalog builder.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoCatalogosProveedorToSqlWhere(ParametrosBusquedaSQLCatalogosProveedor parametrosBusquedaSQLCatalogos, string orderBy)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            orderByAux = parametrosBusquedaSQLCatalogos.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        /// <summary>
        /// Only ordering text is returned, taken from the logo catalog builder.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoCatalogosLogosToSqlWhere(ParametrosBusquedaSQLCatalogosLogo parametrosBusquedaSQLCatalogos, string orderBy)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            orderByAux = parametrosBusquedaSQLCatalogos.OrderByListado + orderBy;
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        /// <summary>
        /// The only variant whose `desde` and `hasta` reach the output. A LIMIT clause is added
        /// when either of them is non-zero.
        /// </summary>
        public static string convertParametrosBusquedaSQLListadoMetadataToSqlWhere(ParametrosBusquedaSqlListadoMetadatosBuilder ParametrosBusquedaSQL, string orderBy = null,
    int desde = 0, int hasta = 0)
        {
            string sqlWhere = "";
            string sqlBusqueda = "";
            string sqlLimit = "";
            string orderByAux = "";

            List<string> condicionesSQL = convertObjectParametrosSqlListadoMetadatosBuilderToListString(ParametrosBusquedaSQL);
            //obtenemos todos los parametros del objeto y seteamos las demas condiciones SQL
            for (int i = 0; i < condicionesSQL.Count; i++)
            {
                if (i == 0)
                {
                    sqlWhere = SQL_WHERE + condicionesSQL[i].ToString();
                }
                else
                {
                    sqlBusqueda = SQL_AND + condicionesSQL[i].ToString();
                }
            }

            //ordenamos por
            orderByAux = ParametrosBusquedaSQL.OrderByListado + orderBy;
            //paginación
            if (desde != 0 || hasta != 0)
                sqlLimit = convertDesdeHastaToLimit(desde, hasta);

            // Example: condition "x = 1", `OrderByListado` " ORDER BY a", `orderBy` null, `desde`
            // 0 and `hasta` 50. The result is " WHERE x = 1 ORDER BY a LIMIT 0,50 ". With both
            // paging values at 0, the LIMIT part is left off.
            sqlWhere = sqlWhere + sqlBusqueda + orderByAux + sqlLimit;
            return sqlWhere;
        }

        /// <summary>
        /// Values are not range-checked, so negative numbers are written into the clause as given.
        /// </summary>
        public static string convertDesdeHastaToLimit(int desde, int hasta)
        {
            string condicionesLimit = "";
            condicionesLimit = String.Format(LIMIT_DESDE_HASTA, desde.ToString(), hasta.ToString());
            return condicionesLimit;
        }

        /// <summary>
        /// Each of these converters wraps the builder's `BusquedaAvanzada` into a fresh list
        /// through `convertStringToList`.
        /// </summary>
        private static List<string> convertObjectParametrosSqlListadoTodosBuilderToListString(ParametrosSqlListadoTodosBuilder parametroLocal)
        {
            List<string> parametrosSqlConditions = new List<string>();
            convertStringToList(parametroLocal.BusquedaAvanzada, parametrosSqlConditions);
            return parametrosSqlConditions;
        }

        private static List<string> convertObjectParametrosSqlListadoSatBuilderToListString(ParametrosBusquedaSqlListadoSATBuilder parametro)
        {
            List<string> parametrosSqlConditions = new List<string>();
            convertStringToList(parametro.BusquedaAvanzada, parametrosSqlConditions);
            return parametrosSqlConditions;
        }

        private static List<string> convertObjectParametrosSqlListadoLocalBuilderToListString(ParametrosBusquedaSqlListadoLocalBuilder parametro)
        {
            List<string> parametrosSqlConditions = new List<string>();
            convertStringToList(parametro.BusquedaAvanzada, parametrosSqlConditions);
            return parametrosSqlConditions;
        }
        private static List<string> convertObjectParametrosSqlListadoRetencionBuilderToListString(ParametrosSqlListadoRetencionBuilder parametro)
        {
            List<string> parametrosSqlConditions = new List<string>();
            convertStringToList(parametro.BusquedaAvanzada, parametrosSqlConditions);
            return parametrosSqlConditions;
        }

        private static List<string> convertObjectParametrosSqlListadoMetadatosBuilderToListString(ParametrosBusquedaSqlListadoMetadatosBuilder parametro)
        {
            List<string> parametrosSqlConditions = new List<string>();
            convertStringToList(parametro.BusquedaAvanzada, parametrosSqlConditions);
            return parametrosSqlConditions;
        }

        /// <summary>
        /// Adds the string only when it is non-null and non-empty. A whitespace-only string is
        /// still added. The list passed in is modified in place and also returned.
        /// </summary>
        private static List<string> convertStringToList(string cadena, List<string> lista)
        {
            if (cadena != null && cadena.Length > 0)
            {
                lista.Add(cadena);
            }
            return lista;
        }

    }
}
