/*
 * Builds SQL fragments over columns qualified with metadata, taking only the free-text search and
 * the sort type from a ParametrosBusquedaSQL. The constructor copies those two values. One getter
 * builds a parenthesised OR chain of LIKE conditions and the other builds an ORDER BY clause. The
 * free text is escaped by EscaparValor before it is quoted, and an unmapped sort type throws.
 */
using System;
using Common.src.Model.Parametros;
using Common.src.Enum;

namespace Negocio.src.Builder.ParametroSql
{
    public class ParametrosBusquedaSqlListadoMetadatosBuilder
    {
        private readonly string busquedaAvanzada;
        private readonly TipoOrderByListados tipoOrderByListados;
        
        /// <summary>
        /// Reads only BusquedaAvanzada and TipoOrderByListados; the other criteria in the parameter
        /// object have no effect here. A null argument throws NullReferenceException.
        /// </summary>
        public ParametrosBusquedaSqlListadoMetadatosBuilder(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            this.busquedaAvanzada = ParametrosBusquedaSQL.BusquedaAvanzada;
            this.tipoOrderByListados = ParametrosBusquedaSQL.TipoOrderByListados;
        }

        /// <summary>
        /// Doubles backslashes and single quotes, so O'Brien becomes O''Brien and stays inside its
        /// quoted literal.
        /// </summary>
        private static string EscaparValor(string valor)
        {
            return valor == null ? null : valor.Replace("\\", "\\\\").Replace("'", "''");
        }

        public string BusquedaAvanzada
        {
            get
            {
                string busqueda = "";
                // Only null skips the search here. An empty string still builds the chain, with
                // every condition reduced to like ('%%'), which matches any row where at least one
                // of the 12 columns is non-null.
                if(busquedaAvanzada != null)
                {
                    string valor = EscaparValor(busquedaAvanzada);
                    string UUID = string.Format("{0} like ('%{1}%')", "metadata.UUID", valor);
                    string RFCEmisor = string.Format("{0} like ('%{1}%')", "metadata.RFCEmisor", valor);
                    string NombreEmisor = string.Format("{0} like ('%{1}%')", "metadata.RazonSocialEmisor", valor);
                    string RFCReceptor = string.Format("{0} like ('%{1}%')", "metadata.RFCReceptor", valor);
                    string NombreReceptor = string.Format("{0} like ('%{1}%')", "metadata.RazonSocialReceptor", valor);
                    // Date, total and status columns are also matched with LIKE as substrings, not
                    // by range or equality.
                    string FechaEmision = string.Format("{0} like ('%{1}%')", "metadata.FechaEmision", valor);
                    string fechaCertificacion = string.Format("{0} like ('%{1}%')", "metadata.FechaCertificacion", valor);
                    string pacCertificador = string.Format("{0} like ('%{1}%')", "metadata.PACCertificador", valor);
                    string Total = string.Format("{0} like ('%{1}%')", "metadata.Total", valor);
                    string Tipo = string.Format("{0} like ('%{1}%')", "metadata.Tipo", valor);
                    string Status = string.Format("{0} like ('%{1}%')", "metadata.Status", valor);
                    string fechaCancelacion = string.Format("{0} like ('%{1}%')", "metadata.FechaCancelacion", valor);

                    // The twelve conditions are joined by OR and wrapped in parentheses, so the
                    // whole chain acts as one term when it is combined with other conditions
                    // through AND.
                    busqueda = string.Format("({0} OR {1} OR {2} OR {3} OR {4} OR {5} OR {6} OR {7} OR {8} OR {9} OR {10} OR {11})"
                        , UUID, RFCEmisor, NombreEmisor, RFCReceptor, NombreReceptor, FechaEmision, fechaCertificacion, pacCertificador, Total, Tipo, Status, fechaCancelacion);
                }
                return busqueda;
            }
        }

        public string OrderByListado
        {
            get
            {
                // Each supported sort type maps to one metadata column. The clause carries spaces
                // on both sides for direct appending and names no direction.
                string orderBy = "";
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.UUID:
                        orderBy = string.Format(" Order by {0} ", "metadata.UUID");
                        break;
                    case TipoOrderByListados.RFC_EMISOR:
                        orderBy = string.Format(" Order by {0} ", "metadata.RFCEmisor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                        orderBy = string.Format(" Order by {0} ", "metadata.RazonSocialEmisor");
                        break;
                    case TipoOrderByListados.RFC_RECEPTOR:
                        orderBy = string.Format(" Order by {0} ", "metadata.RFCReceptor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                        orderBy = string.Format(" Order by {0} ", "metadata.RazonSocialReceptor");
                        break;
                    case TipoOrderByListados.FECHA_EMISION:
                        orderBy = string.Format(" Order by {0} ", "metadata.FechaEmision");
                        break;
                    case TipoOrderByListados.FECHA_CERTIFICACION:
                        orderBy = string.Format(" Order by {0} ", "metadata.FechaCertificacion");
                        break;
                    case TipoOrderByListados.PACCERTIFICADOR:
                        orderBy = string.Format(" Order by {0} ", "metadata.PACCertificador");
                        break;
                    case TipoOrderByListados.TOTAL:
                        orderBy = string.Format(" Order by {0} ", "metadata.Total");
                        break;
                    case TipoOrderByListados.TIPO_COMPROBANTE:
                        // TIPO_COMPROBANTE sorts by metadata.Tipo, the same column the free-text
                        // chain searches as Tipo.
                        orderBy = string.Format(" Order by {0} ", "metadata.Tipo");
                        break;
                    case TipoOrderByListados.STATUS:
                        orderBy = string.Format(" Order by {0} ", "metadata.Status");
                        break;
                    case TipoOrderByListados.FECHA_CANCELACION:
                        orderBy = string.Format(" Order by {0} ", "metadata.FechaCancelacion");
                        break;
                    case TipoOrderByListados.FECHA_PROCESADO:
                        orderBy = string.Format(" Order by {0} ", "metadata.FechaProcesado");
                        break;
                    default:
                        // Types with no metadata column, for example VERSION, SERIE, FOLIO or
                        // MOVIMIENTO, throw here instead of falling back to no ordering.
                        throw new Exception("Tipo de ordenamiento no permitida");
                }
                return orderBy;
            }
        }
    }
}
