/*
 * Builds SQL text fragments for a list query from the RFC and RazonSocial search terms and the
 * sort choice held in a ParametrosBusquedaSQL. The constructor reads those values once. After
 * that, each property builds its fragment anew on every read, escaping the term with EscaparValor
 * and turning it into a substring LIKE match. A null or empty term yields an empty string, so that
 * filter adds no condition. OrderByListado turns the sort enum into an ORDER BY clause on a fixed
 * column, or throws for a sort type it has no case for.
 */
using Common.src.Enum;
using Common.src.Model.Parametros;
using System;
using System.Collections.Generic;

namespace Negocio.src.Builder.ParametroSql
{
    public class ParametrosBusquedaSQLListaNegraBuilder
    {
        private readonly string rfc;
        private readonly string razonSocial;
        private readonly string tipoPersona;
        private List<string> listaRFC;

        private readonly TipoOrderByListados tipoOrderByListados;
        /// <summary>
        /// Reads the search values from the parameters object once. Later reassignments of those
        /// properties on that object do not reach this builder's fields.
        /// </summary>
        public ParametrosBusquedaSQLListaNegraBuilder(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            rfc = ParametrosBusquedaSQL.RFCCatalogo;
            razonSocial = ParametrosBusquedaSQL.RazonSocialCatalogo;
            tipoOrderByListados = ParametrosBusquedaSQL.TipoOrderByListados;
            listaRFC = ParametrosBusquedaSQL.listaRFC;
        }

        public string RFC
        {
            get
            {
                string searchRfc = "";
                string searchRazonsocial = "";
                if (rfc != null && rfc.Length > 0)
                {
                    // The term is wrapped in % on both sides, so it matches anywhere in the
                    // column. Example: the term ab'c gives RFC like ('%ab''c%'), which the next
                    // step wraps as (RFC like ('%ab''c%')) so it stays one unit next to other
                    // conditions.
                    searchRfc = string.Format("{0} like ('%{1}%')", "RFC", EscaparValor(rfc));
                    searchRazonsocial = string.Format("({0})", searchRfc);
                }
                return searchRazonsocial;
            }
        }
        public string RazonSocial
        {
            get
            {
                string searchRfc = "";
                string searchRazonsocial = "";
                if (razonSocial != null && razonSocial.Length > 0)
                {
                    // Same shape as the RFC filter, applied to the RazonSocial column.
                    searchRfc = string.Format("{0} like ('%{1}%')", "RazonSocial", EscaparValor(razonSocial));
                    searchRazonsocial = string.Format("({0})", searchRfc);
                }
                return searchRazonsocial;
            }
        }
        public string TipoPersona
        {
            get
            {
                string searchRfc = "";
                string searchRazonsocial = "";
                if (tipoPersona != null && tipoPersona.Length > 0)
                {
                    searchRfc = string.Format("{0} like ('%{1}%')", "TipoPersona", EscaparValor(tipoPersona));
                    searchRazonsocial = string.Format("({0})", searchRfc);
                }
                return searchRazonsocial;
            }
        }
        public string OrderByListado
        {
            get
            {
                string order = "";
                // The column name comes from a fixed literal, never from user text. The spaces on
                // both sides let the clause be appended straight onto a query string. Any sort
                // type without a case here, such as UUID or RFC_EMISOR, reaches the default and
                // throws.
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.RFC:
                        order = string.Format(" Order by {0} ", "RFC");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL:
                        order = string.Format(" Order by {0} ", "RazonSocial");
                        break;
                    case TipoOrderByListados.TIPO_PERSONA:
                        order = string.Format(" Order by {0} ", "TipoPersona");
                        break;
                    default:
                        throw new Exception("Tipo de ordenamiento no permitida");
                }
                return order;
            }
        }
        /// <summary>
        /// Doubles each backslash, then each single quote, so the term cannot close the
        /// single-quoted SQL literal it is placed in: ab'c becomes ab''c and a\b becomes a\\b.
        /// Percent and underscore pass through unchanged and still act as LIKE wildcards.
        /// </summary>
        private static string EscaparValor(string valor)
        {
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
