/*
 * Builds SQL text fragments for filtering and ordering a listing query whose columns carry the
 * retencion. prefix, from the values of a ParametrosBusquedaSQL. The constructor reads the
 * per-field terms, a free-text term, a date range, the isFecha flag and the sort choice once. Each
 * property then returns its fragment on demand. Single-field filters use a substring LIKE with the
 * term escaped by EscaparValor. BusquedaAvanzada spreads one term across seventeen columns joined
 * by OR, FechaEmision yields a BETWEEN over whole days, and OrderByListado maps the sort enum to a
 * column or throws. A null or empty text term yields an empty string rather than a condition.
 */
using Common.src.Enum;
using Common.src.Model.Parametros;
using System;

namespace Negocio.src.Builder.ParametroSql
{
    public class ParametrosSqlListadoRetencionBuilder
    {
        /// <summary>
        /// Free-text term searched across many columns at once by BusquedaAvanzada, kept apart from
        /// the per-field terms below.
        /// </summary>
        private readonly string busquedaAvanzada;
        private readonly TipoOrderByListados tipoOrderByListados;
        private readonly string uuid;
        private readonly string serie;
        private readonly string folio;
        private readonly string rfcEmisorRazonSocial;
        private readonly string rfcReceptorRazonSocial;
        private readonly string tipo;
        private readonly string version;
        private readonly DateTime fechaDesde;
        private readonly DateTime fechaHasta;
        /// <summary>
        /// Switches the date filter on or off: FechaEmision returns an empty string when this is
        /// false, whatever the two dates hold.
        /// </summary>
        private readonly bool isFecha;
        private readonly string movimiento;
        private readonly string busquedaMes;
        private readonly string busquedaAnio;
        /// <summary>
        /// Reads every value from the parameters once. The properties use only these fields, so
        /// later changes to the parameters object are not seen.
        /// </summary>
        public ParametrosSqlListadoRetencionBuilder(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            uuid = ParametrosBusquedaSQL.UUID;
            serie = ParametrosBusquedaSQL.Serie;
            folio = ParametrosBusquedaSQL.Folio;
            rfcEmisorRazonSocial = ParametrosBusquedaSQL.RFCEmisorRazonSocial;
            rfcReceptorRazonSocial = ParametrosBusquedaSQL.RFCReceptorRazonSocial;
            tipo = ParametrosBusquedaSQL.Tipo;
            movimiento = ParametrosBusquedaSQL.Movimiento;
            version = ParametrosBusquedaSQL.Version;
            fechaDesde = ParametrosBusquedaSQL.FechaDesde;
            fechaHasta = ParametrosBusquedaSQL.FechaHasta;
            busquedaMes = ParametrosBusquedaSQL.BusquedaMes;
            busquedaAnio = ParametrosBusquedaSQL.BusquedaAnio;
            this.isFecha = ParametrosBusquedaSQL.isFecha;
            busquedaAvanzada = ParametrosBusquedaSQL.BusquedaAvanzada;
            tipoOrderByListados = ParametrosBusquedaSQL.TipoOrderByListados;
        }

        public string BusquedaAvanzada
        {
            get
            {
                string search = "";
                // Each of the seventeen columns gets the same escaped term as a substring LIKE.
                // Example: the term 42 gives retencion.UUID like ('%42%') OR retencion.Version
                // like ('%42%') OR and so on, matching a row if any one column contains 42.
                if (busquedaAvanzada != null && busquedaAvanzada.Length > 0)
                {
                    string searchUUID = string.Format("{0} like ('%{1}%')", "retencion.UUID", EscaparValor(busquedaAvanzada));
                    string searverVersion = string.Format("{0} like ('%{1}%')", "retencion.Version", EscaparValor(busquedaAvanzada));
                    string searchRfcEmisor = string.Format("{0} like ('%{1}%')", "retencion.RFC_Emisor", EscaparValor(busquedaAvanzada));
                    string searchRazonsocialEmisor = string.Format("{0} like ('%{1}%')", "retencion.RazonSocialEmisor", EscaparValor(busquedaAvanzada));
                    string searchRFCReceptor = string.Format("{0} like ('%{1}%')", "retencion.RFC_Receptor", EscaparValor(busquedaAvanzada));
                    string searchRazonsocialReceptor = string.Format("{0} like ('%{1}%')", "retencion.RazonSocialReceptor", EscaparValor(busquedaAvanzada));
                    string searchDescripcion = string.Format("{0} like ('%{1}%')", "retencion.Descripcion", EscaparValor(busquedaAvanzada));
                    string searchTipoComprobante = string.Format("{0} like ('%{1}%')", "retencion.TipoComprobante", EscaparValor(busquedaAvanzada));
                    string searchSerie = string.Format("{0} like ('%{1}%')", "retencion.Serie", EscaparValor(busquedaAvanzada));
                    string searchFolio = string.Format("{0} like ('%{1}%')", "retencion.Folio", EscaparValor(busquedaAvanzada));
                    string searchMetodoPago = string.Format("{0} like ('%{1}%')", "retencion.MetodoPago", EscaparValor(busquedaAvanzada));
                    string searchFormaPago = string.Format("{0} like ('%{1}%')", "retencion.FormaPago", EscaparValor(busquedaAvanzada));
                    string searchCondicionesPago = string.Format("{0} like ('%{1}%')", "retencion.CondicionesPago", EscaparValor(busquedaAvanzada));
                    string searchMoneda = string.Format("{0} like ('%{1}%')", "retencion.Moneda", EscaparValor(busquedaAvanzada));
                    string searchTipoCambio = string.Format("{0} like ('%{1}%')", "retencion.TipoCambio", EscaparValor(busquedaAvanzada));
                    string searchLugarExpedicion = string.Format("{0} like ('%{1}%')", "retencion.LugarExpedicion", EscaparValor(busquedaAvanzada));
                    string searchMovimiento = string.Format("{0} like ('%{1}%')", "retencion.Movimiento", EscaparValor(busquedaAvanzada));

                    // The placeholders do not follow the order the strings were built in:
                    // Descripcion goes sixteenth, just before Movimiento. Since OR is order-free,
                    // this only changes the text. The result starts with a space and has no
                    // enclosing parentheses, so if it is mixed with AND conditions it needs
                    // parentheses around it to keep the ORs grouped.
                    search = string.Format(" {0} OR {1} OR {2} OR {3} OR {4} OR {5} OR {6} OR {7} OR {8} OR {9} OR {10} OR {11} OR {12} OR {13} OR {14} OR {15} OR {16}", searchUUID, searverVersion, searchRfcEmisor, searchRazonsocialEmisor, searchRFCReceptor, searchRazonsocialReceptor, searchTipoComprobante, searchSerie, searchFolio, searchMetodoPago, searchFormaPago, searchCondicionesPago, searchMoneda, searchTipoCambio, searchLugarExpedicion, searchDescripcion, searchMovimiento);
                }
                return search;
            }
        }

        public string OrderByListado
        {
            get
            {
                string order = "";
                // Handles more sort types than the other listing builders, including DESCRIPCION,
                // the retained and transferred tax totals, DESCUENTOS, LUGAR_EXPEDICION and
                // FECHA_PROCESADO. Every column is a fixed retencion.-prefixed literal, never user
                // text. Any other value, such as RAZON_SOCIAL, STATUS or TIPO_PERSONA, reaches the
                // default and throws a plain Exception, so the caller must pass one of the listed
                // types.
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.VERSION:
                        order = string.Format(" Order by {0} ", "retencion.Version");
                        break;
                    case TipoOrderByListados.RFC_EMISOR:
                        order = string.Format(" Order by {0} ", "retencion.RFC_Emisor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                        order = string.Format(" Order by {0} ", "retencion.RazonSocialEmisor");
                        break;
                    case TipoOrderByListados.RFC_RECEPTOR:
                        order = string.Format(" Order by {0} ", "retencion.RFC_Receptor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                        order = string.Format(" Order by {0} ", "retencion.RazonSocialReceptor");
                        break;
                    case TipoOrderByListados.FECHA_EMISION:
                        order = string.Format(" Order by {0} ", "retencion.Fecha");
                        break;
                    case TipoOrderByListados.TIPO_COMPROBANTE:
                        order = string.Format(" Order by {0} ", "retencion.TipoComprobante");
                        break;
                    case TipoOrderByListados.SERIE:
                        order = string.Format(" Order by {0} ", "retencion.Serie");
                        break;
                    case TipoOrderByListados.FOLIO:
                        order = string.Format(" Order by {0} ", "retencion.Folio");
                        break;
                    case TipoOrderByListados.UUID:
                        order = string.Format(" Order by {0} ", "retencion.UUID");
                        break;
                    case TipoOrderByListados.METODO_PAGO:
                        order = string.Format(" Order by {0} ", "retencion.MetodoPago");
                        break;
                    case TipoOrderByListados.FORMA_PAGO:
                        order = string.Format(" Order by {0} ", "retencion.FormaPago");
                        break;
                    case TipoOrderByListados.CONDICION_PAGO:
                        order = string.Format(" Order by {0} ", "retencion.CondicionesPago");
                        break;
                    case TipoOrderByListados.DESCRIPCION:
                        order = string.Format(" Order by {0} ", "retencion.Descripcion");
                        break;
                    case TipoOrderByListados.SUBTOTAL:
                        order = string.Format(" Order by {0} ", "retencion.Subtotal");
                        break;
                    case TipoOrderByListados.TT_IMP_RETENIDOS:
                        order = string.Format(" Order by {0} ", "retencion.TotalRetenidos");
                        break;
                    case TipoOrderByListados.TT_IMP_TRASLADADOS:
                        order = string.Format(" Order by {0} ", "retencion.TotalTrasladado");
                        break;
                    case TipoOrderByListados.DESCUENTOS:
                        order = string.Format(" Order by {0} ", "retencion.Descuento");
                        break;
                    case TipoOrderByListados.TOTAL:
                        order = string.Format(" Order by {0} ", "retencion.Total");
                        break;
                    case TipoOrderByListados.MONEDA:
                        order = string.Format(" Order by {0} ", "retencion.Moneda");
                        break;
                    case TipoOrderByListados.TIPO_CAMBIO:
                        order = string.Format(" Order by {0} ", "retencion.TipoCambio");
                        break;
                    case TipoOrderByListados.LUGAR_EXPEDICION:
                        order = string.Format(" Order by {0} ", "retencion.LugarExpedicion");
                        break;
                    case TipoOrderByListados.FECHA_PROCESADO:
                        order = string.Format(" Order by {0} ", "retencion.FechaProcesado");
                        break;
                    case TipoOrderByListados.MOVIMIENTO:
                        order = string.Format(" Order by {0} ", "retencion.Movimiento");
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
                // Substring match: a partial UUID finds every row whose UUID contains it. The
                // fragment has no parentheses of its own.
                if (uuid != null && uuid.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "retencion.UUID", EscaparValor(uuid));
                }
                return search;
            }
        }
        public string Serie
        {
            get
            {
                string search = "";
                // Substring match on the series column; null or empty gives the empty string.
                if (serie != null && serie.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "retencion.Serie", EscaparValor(serie));
                }
                return search;
            }
        }
        public string Folio
        {
            get
            {
                string search = "";
                // Substring match on the folio column, so 12 also matches folios such as 112 or
                // 120.
                if (folio != null && folio.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "retencion.Folio", EscaparValor(folio));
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
                // Tests one term against both emisor columns so either an RFC or a name can be
                // typed. Example: XYZ gives (retencion.RFC_Emisor like ('%XYZ%') OR
                // retencion.RazonSocialEmisor like ('%XYZ%')). The parentheses keep the OR intact
                // beside AND conditions.
                if (rfcEmisorRazonSocial != null && rfcEmisorRazonSocial.Length > 0)
                {
                    searchRfc = string.Format("{0} like ('%{1}%')", "retencion.RFC_Emisor", EscaparValor(rfcEmisorRazonSocial));
                    searchRazonsocial = string.Format("{0} like ('%{1}%')", "retencion.RazonSocialEmisor", EscaparValor(rfcEmisorRazonSocial));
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
                    searchRfc = string.Format("{0} like ('%{1}%')", "retencion.RFC_Receptor", EscaparValor(rfcReceptorRazonSocial));
                    searchRazonsocial = string.Format("{0} like ('%{1}%')", "retencion.RazonSocialReceptor", EscaparValor(rfcReceptorRazonSocial));
                    search = string.Format("({0} OR {1})", searchRfc, searchRazonsocial);
                }
                return search;
            }
        }
        public string TipoComprobante
        {
            get
            {
                string search = "";
                // The tipo field, taken from the Tipo parameter, is matched as a substring against
                // the TipoComprobante column.
                if (tipo != null && tipo.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "retencion.TipoComprobante", EscaparValor(tipo));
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
                    search = string.Format("{0} like ('%{1}%')", "retencion.Version", EscaparValor(version));
                }
                return search;
            }
        }
        public string Movimiento
        {
            get
            {
                string search = "";
                // Substring match on the movement column, taken from the Movimiento parameter.
                if (movimiento != null && movimiento.Length > 0)
                {
                    search = string.Format("{0} like ('%{1}%')", "retencion.Movimiento", EscaparValor(movimiento));
                }
                return search;
            }
        }
        public string FechaEmision
        {
            get
            {
                string search = "";
                // Whether a range is emitted is decided by isFecha. When it is on, both dates are
                // always written into the fragment, even if they hold their default values.
                if (fechaDesde != null && fechaHasta != null && isFecha)
                {
                    // These locals shadow the fields of the same name, so this. is needed to read
                    // the DateTime values. Without it the code would refer to the strings being
                    // declared.
                    string fechaDesde = string.Format("{0:yyyy-MM-dd 00:00:00}", this.fechaDesde);
                    string fechaHasta = string.Format("{0:yyyy-MM-dd 23:59:59}", this.fechaHasta);
                    // BETWEEN is inclusive on both ends, and the times stretch the range to whole
                    // days. A from-date on day A and a to-date on day B give retencion.Fecha
                    // BETWEEN 'A 00:00:00' AND 'B 23:59:59'. If the to-date falls before the
                    // from-date, no row matches.
                    search = string.Format("({0} BETWEEN '{1}' AND '{2}')", "retencion.Fecha", fechaDesde, fechaHasta);
                }
                return search;
            }

        }
        /// <summary>
        /// Doubles each backslash, then each single quote, so a term such as ab'c becomes ab''c and
        /// cannot end the surrounding single-quoted literal. Likewise a\b becomes a\\b. Percent and
        /// underscore are not touched and still act as LIKE wildcards.
        /// </summary>
        private static string EscaparValor(string valor)
        {
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
