/*
 * Builds SQL text fragments for filtering and ordering a listing query whose filter columns carry
 * the sat. prefix, taking the values from a ParametrosBusquedaSQL. The constructor reads the
 * search terms and the sort choice once. Each read-only property then produces one fragment on
 * demand, mostly a substring LIKE on a single column with the term escaped by EscaparValor. A null
 * or empty term gives an empty string instead of a condition. The emisor and receptor properties
 * test one term against both an RFC column and a business-name column, and OrderByListado maps the
 * sort enum to a column or throws.
 */
using Common.src.Enum;
using Common.src.Model.Parametros;
using System;

namespace Negocio.src.Builder.ParametroSql
{
    public class ParametrosBusquedaSqlListadoComprobantePagosBuilder
    {
        /// <summary>
        /// One free-text term that is matched against both the receptor RFC and the receptor
        /// business name.
        /// </summary>
        private readonly string rfcReceptorRazonSocial;
        /// <summary>
        /// One free-text term that is matched against both the emisor RFC and the emisor business
        /// name.
        /// </summary>
        private readonly string rfcEmisorRazonSocial;
        private readonly string rfcEmisor;
        private readonly string rfcReceptor;
        private readonly string uuid;
        private readonly string serie;
        private readonly string folio;
        private readonly string status;
        private readonly string tipo;
        private readonly string version;
        private readonly string movimiento;
        private readonly DateTime fechaEmision;
        private bool isFecha;
        private readonly string busquedaAvanzada;
        private readonly TipoOrderByListados tipoOrderByListados;
        /// <summary>
        /// Takes the terms and the sort type from the parameters once. The properties read only
        /// these fields and never go back to the parameters object.
        /// </summary>
        public ParametrosBusquedaSqlListadoComprobantePagosBuilder(ParametrosBusquedaSQL parametrosBusquedaSql)
        {
            this.uuid = parametrosBusquedaSql.UUID;
            this.rfcEmisor = parametrosBusquedaSql.RFC_Emisor;
            this.rfcReceptor = parametrosBusquedaSql.RFC_Receptor;
            this.serie = parametrosBusquedaSql.Serie;
            this.folio = parametrosBusquedaSql.Folio;
            this.rfcEmisorRazonSocial = parametrosBusquedaSql.RFCEmisorRazonSocial;
            this.rfcReceptorRazonSocial = parametrosBusquedaSql.RFCReceptorRazonSocial;
            this.status = parametrosBusquedaSql.Status;
            this.tipo = parametrosBusquedaSql.Tipo;
            this.version = parametrosBusquedaSql.Version;
            this.tipoOrderByListados = parametrosBusquedaSql.TipoOrderByListados;
        }
        public string OrderByListado
        {
            get
            {
                string order = "";
                // Maps each supported sort type to a fixed, unprefixed column name, unlike the
                // sat.-prefixed columns used by the filters. The leading and trailing spaces let
                // the clause be concatenated straight onto the query. Sort types with no case
                // here, such as VERSION or RAZON_SOCIAL, reach the default and throw a plain
                // Exception, so callers must pick one of the listed types.
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.UUID:
                        order = string.Format(" Order by {0} ", "UUID");
                        break;
                    case TipoOrderByListados.RFC_EMISOR:
                        order = string.Format(" Order by {0} ", "RFCEmisor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                        order = string.Format(" Order by {0} ", "RazonSocialEmisor");
                        break;
                    case TipoOrderByListados.RFC_RECEPTOR:
                        order = string.Format(" Order by {0} ", "RFCReceptor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                        order = string.Format(" Order by {0} ", "RazonSocialReceptor");
                        break;
                    case TipoOrderByListados.FECHA_EMISION:
                        order = string.Format(" Order by {0} ", "Fecha");
                        break;
                    case TipoOrderByListados.TIPO_COMPROBANTE:
                        order = string.Format(" Order by {0} ", "TipoComprobante");
                        break;
                    case TipoOrderByListados.SERIE:
                        order = string.Format(" Order by {0} ", "Serie");
                        break;
                    case TipoOrderByListados.FOLIO:
                        order = string.Format(" Order by {0} ", "Folio");
                        break;
                    case TipoOrderByListados.STATUS:
                        order = string.Format(" Order by {0} ", "Status");
                        break;
                    case TipoOrderByListados.METODO_PAGO:
                        order = string.Format(" Order by {0} ", "MetodoPago");
                        break;
                    case TipoOrderByListados.FORMA_PAGO:
                        order = string.Format(" Order by {0} ", "FormaPago");
                        break;
                    case TipoOrderByListados.CONDICION_PAGO:
                        order = string.Format(" Order by {0} ", "CondicionPago");
                        break;
                    case TipoOrderByListados.SUBTOTAL:
                        order = string.Format(" Order by {0} ", "Subtotal");
                        break;
                    case TipoOrderByListados.TOTAL:
                        order = string.Format(" Order by {0} ", "Total");
                        break;
                    case TipoOrderByListados.MONEDA:
                        order = string.Format(" Order by {0} ", "Moneda");
                        break;
                    case TipoOrderByListados.TIPO_CAMBIO:
                        order = string.Format(" Order by {0} ", "TipoCambio");
                        break;
                    case TipoOrderByListados.MOVIMIENTO:
                        order = string.Format(" Order by {0} ", "Movimiento");
                        break;
                    default:
                        throw new Exception("Tipo de ordenamiento no permitida");
                }
                return order;
            }
        }
        public string UUID
        {
            get
            {
                string search = "";
                // Matches the term as a substring: the term ab gives sat.UUID like ('%ab%'), so a
                // partial UUID finds every row that contains it. Unlike the emisor and receptor
                // filters, this fragment is not wrapped in parentheses.
                if (uuid != null && uuid.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "sat.UUID", EscaparValor(uuid));
                }
                return search;
            }
        }
        public string Serie
        {
            get
            {
                string search = "";
                // Substring match on the series column; an empty or null serie leaves the result
                // as the empty string.
                if (serie != null && serie.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "sat.Serie", EscaparValor(serie));
                }
                return search;
            }
        }
        public string Folio
        {
            get
            {
                string search = "";
                // Substring match on the folio column, escaped the same way as the other terms.
                if (folio != null && folio.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "sat.Folio", EscaparValor(folio));
                }
                return search;
            }
        }
        public string RfcEmisorRazonSocial
        {
            get
            {
                string search = "";
                string searchRfc = "";
                string searchRazonsocial = "";
                // Tests one term against two columns, so the user may type either an RFC or a
                // name. Example: XYZ gives (sat.RFC_Emisor like ('%XYZ%') OR sat.RazonSocialEmisor
                // like ('%XYZ%')). The parentheses keep the OR together if this fragment is joined
                // to others with AND.
                if (rfcEmisorRazonSocial != null && rfcEmisorRazonSocial.Length > 0)
                {
                    searchRfc = string.Format("{0} like ('%{1}%')", "sat.RFC_Emisor", EscaparValor(rfcEmisorRazonSocial));
                    searchRazonsocial = string.Format("{0} like ('%{1}%')", "sat.RazonSocialEmisor", EscaparValor(rfcEmisorRazonSocial));
                    search = string.Format("({0} OR {1})", searchRfc, searchRazonsocial);
                }
                return search;
            }
        }
        public string RfcReceptorRazonSocial
        {
            get
            {
                string search = "";
                string searchRfc = "";
                string searchRazonsocial = "";
                // Same two-column match as the emisor filter, applied to the receptor RFC and
                // business-name columns.
                if (rfcReceptorRazonSocial != null && rfcReceptorRazonSocial.Length > 0)
                {
                    searchRfc = string.Format("{0} like ('%{1}%')", "sat.RFC_Receptor", EscaparValor(rfcReceptorRazonSocial));
                    searchRazonsocial = string.Format("{0} like ('%{1}%')", "sat.RazonSocialReceptor", EscaparValor(rfcReceptorRazonSocial));
                    search = string.Format("({0} OR {1})", searchRfc, searchRazonsocial);
                }
                return search;
            }
        }
        public string Status
        {
            get
            {
                string search = "";
                // Status is matched as a substring too, so a short term can match several
                // different status values.
                if (status != null && status.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "sat.Status", EscaparValor(status));
                }
                return search;
            }
        }
        public string Movimiento
        {
            get
            {
                string search = "";
                if (movimiento != null && movimiento.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "sat.Movimiento", EscaparValor(movimiento));
                }
                return search;
            }
        }
        public string TipoComprobante
        {
            get
            {
                string search = "";
                // The value comes from the tipo field, which the constructor takes from the Tipo
                // parameter. It is matched as a substring against the TipoComprobante column.
                if (tipo != null && tipo.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "sat.TipoComprobante", EscaparValor(tipo));
                }
                return search;
            }
        }
        public string Version
        {
            get
            {
                string search = "";
                // Substring match on the version column.
                if (version != null && version.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "sat.Version", EscaparValor(version));
                }
                return search;
            }
        }
        public string FechaEmision
        {
            get
            {
                string search = "";
                // The date is formatted as midnight of its day and used as both bounds, each
                // wrapped in DATE(). The test therefore covers that single calendar day, not a
                // range.
                if (fechaEmision != null)
                {
                    string fecha = string.Format("{0:yyyy-MM-dd 00:00:00}", fechaEmision);
                    search = string.Format("({0} BETWEEN DATE('{1}') AND DATE('{2}'))", "Fecha primera factura en sistema", fecha, fecha);
                }
                return search;
            }

        }
        /// <summary>
        /// Doubles each backslash, then each single quote, so the term cannot end the single-quoted
        /// literal it sits in: ab'c becomes ab''c and a\b becomes a\\b. Percent and underscore are
        /// left as they are and still act as LIKE wildcards.
        /// </summary>
        private static string EscaparValor(string valor)
        {
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
