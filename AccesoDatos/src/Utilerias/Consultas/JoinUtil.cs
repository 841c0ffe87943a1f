using Common.src.Entidades;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using Common.src.Utilerias.Consultas.Local.Busqueda;
using Common.src.Utilerias.Consultas.SAT.Busqueda;
using SqlKata;

namespace Common.src.Utilerias.Consultas
{
    /// <summary>
    /// Joins a complement table to the listing that holds its CFDIs (by UUID), so that the
    /// listing's search parameters narrow the complement rows. The complement table must be
    /// named in the FROM clause under an alias equal to its table name.
    /// </summary>
    public static class JoinUtil
    {
        /// <summary>
        /// Procedencia of the CFDIs downloaded from the SAT (TipoProcedencia.LISTADO_SAT).
        /// </summary>
        private const string PROCEDENCIA_SAT = "1";

        /// <summary>
        /// Joins cfdi_sat when procedencia is the SAT listing and cfdi_local otherwise, keeps only
        /// the columns of tabla and orders by the CFDI date (orderBy "DESC" or ascending).
        /// </summary>
        public static Query joinUUIDCFDISATOrCFDILocal(Query query, ParametrosBusquedaSQL parametrosBusquedaSQL, string procedencia, string tabla, string orderBy = "ASC")
        {
            bool isSAT = procedencia == PROCEDENCIA_SAT;
            string listado = isSAT ? AliasTabla.SAT : AliasTabla.LOCAL;
            query = query.Join(listado + " as " + listado, listado + ".UUID", tabla + ".UUID").Select(tabla + ".*");
            if (parametrosBusquedaSQL != null)
            {
                // Grouped, so the OR conditions of the quick search stay apart from the filters the
                // caller adds afterwards.
                query = isSAT
                    ? query.Where(q => filtrosSAT(q, parametrosBusquedaSQL))
                    : query.Where(q => filtrosLocal(q, parametrosBusquedaSQL));
            }
            return ordenar(query, listado + ".Fecha", orderBy);
        }

        /// <summary>
        /// Same as joinUUIDCFDISATOrCFDILocal over cfdi_todos, the listing of every origin.
        /// </summary>
        public static Query joinUUIDCFDITodos(Query query, ParametrosBusquedaSQL parametrosBusquedaSQL, string tabla, string orderBy = "ASC")
        {
            query = query.Join(AliasTabla.TODOS + " as " + AliasTabla.TODOS, AliasTabla.convertAliasTodos("UUID"), tabla + ".UUID").Select(tabla + ".*");
            if (parametrosBusquedaSQL != null)
            {
                query = query.Where(q => filtrosTodos(q, parametrosBusquedaSQL));
            }
            return ordenar(query, AliasTabla.convertAliasTodos("Fecha"), orderBy);
        }

        // The choice between the three searches follows the listing repositories: the text of
        // BusquedaAvanzada, else the main panel, else the field by field search.
        private static Query filtrosLocal(Query q, ParametrosBusquedaSQL p)
        {
            if (!string.IsNullOrWhiteSpace(p.BusquedaAvanzada)) return BusquedaLocalUtil.busquedaQuick(q, new CFDI_LOCAL(), p);
            if (p.isBusquedaAvanzadaListado) return BusquedaLocalUtil.busquedaPanelPrincipal(q, new CFDI_LOCAL(), p);
            return BusquedaLocalUtil.busquedaSlow(q, new CFDI_LOCAL(), p);
        }

        private static Query filtrosSAT(Query q, ParametrosBusquedaSQL p)
        {
            if (!string.IsNullOrWhiteSpace(p.BusquedaAvanzada)) return BusquedaSATUtil.busquedaQuick(q, new CFDI_SAT(), p);
            if (p.isBusquedaAvanzadaListado) return BusquedaSATUtil.busquedaPanelPrincipal(q, new CFDI_SAT(), p);
            return BusquedaSATUtil.busquedaSlow(q, new CFDI_SAT(), p);
        }

        private static Query filtrosTodos(Query q, ParametrosBusquedaSQL p)
        {
            if (!string.IsNullOrWhiteSpace(p.BusquedaAvanzada)) return BusquedaTodosUtil.busquedaQuick(q, new CFDI_TODOS(), p);
            if (p.isBusquedaAvanzadaListado) return BusquedaTodosUtil.busquedaPanelPrincipal(q, new CFDI_TODOS(), p);
            return BusquedaTodosUtil.busquedaSlow(q, new CFDI_TODOS(), p);
        }

        private static Query ordenar(Query query, string columna, string orderBy)
        {
            return orderBy == "DESC" ? query.OrderByDesc(columna) : query.OrderBy(columna);
        }
    }
}
