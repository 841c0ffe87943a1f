using Common.src.Enum;
using Common.src.Model.Parametros;
using System;

namespace Negocio.src.Builder
{
    public class ParametrosSqlListadoTodosBuilder
    {
        private readonly string uuid;
        private readonly string serie;
        private readonly string folio;
        private readonly string rfcEmisorRazonSocial;
        private readonly string rfcReceptorRazonSocial;
        private readonly string status;
        private readonly string tipo;
        private readonly string movimiento;
        private readonly string version;
        /// <summary>
        /// fechaDesde and fechaHasta are read only by FechaEmision, and only when isFecha is true.
        /// </summary>
        private readonly DateTime fechaDesde;
        private readonly DateTime fechaHasta;
        private readonly string tipoListado;
        private readonly string busquedaAvanzada;
        private readonly TipoOrderByListados tipoOrderByListados;
        /// <summary>
        /// DateTime fields cannot be null, so this flag, not the dates themselves, decides whether
        /// FechaEmision returns a range.
        /// </summary>
        private readonly bool isFecha;

        /// <summary>
        /// Copies fifteen values, one per field, with nothing computed here; a null argument throws
        /// NullReferenceException on the first assignment.
        /// </summary>
        public ParametrosSqlListadoTodosBuilder(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            this.uuid = ParametrosBusquedaSQL.UUID;
            this.serie = ParametrosBusquedaSQL.Serie;
            this.folio = ParametrosBusquedaSQL.Folio;
            this.rfcEmisorRazonSocial = ParametrosBusquedaSQL.RFCEmisorRazonSocial;
            this.rfcReceptorRazonSocial = ParametrosBusquedaSQL.RFCReceptorRazonSocial;
            this.status = ParametrosBusquedaSQL.Status;
            this.tipo = ParametrosBusquedaSQL.Tipo;
            this.version = ParametrosBusquedaSQL.Version;
            this.fechaDesde = ParametrosBusquedaSQL.FechaDesde;
            this.fechaHasta = ParametrosBusquedaSQL.FechaHasta;
            this.tipoListado = ParametrosBusquedaSQL.TipoListado;
            this.busquedaAvanzada = ParametrosBusquedaSQL.BusquedaAvanzada;
            this.tipoOrderByListados = ParametrosBusquedaSQL.TipoOrderByListados;
            this.isFecha = ParametrosBusquedaSQL.isFecha;
            this.movimiento = ParametrosBusquedaSQL.Movimiento;

        }

        /// <summary>
        /// Doubles backslashes, then single quotes, so a value cannot end the SQL string literal early, for example
        /// O'Brien becomes O''Brien. Percent and underscore are not escaped, so they still act as
        /// LIKE wildcards inside the value. Callers must check for null first.
        /// </summary>
        private static string Escapar(string valor)
        {
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }

        public string UUID
        {
            get
            {
                String uuid = "";
                // Null or zero length gives an empty string, so a blank field adds nothing; a
                // value of only spaces is not empty and still produces a condition.
                if (this.uuid != null && this.uuid.Length > 0)
                {
                    uuid = String.Format("{0} like ('%{1}%')", "todos.UUID", Escapar(this.uuid));
                }
                return uuid;
            }
        }

        public string Serie
        {
            get
            {
                String serie = "";
                if (this.serie != null && this.serie.Length > 0)
                {
                    // Same substring rule as UUID: a serie input of A matches every serie
                    // containing that letter.
                    serie = String.Format("{0} like ('%{1}%')", "todos.Serie", Escapar(this.serie));
                }
                return serie;
            }
        }
        public string Folio
        {
            get
            {
                String folio = "";
                if (this.folio != null && this.folio.Length > 0)
                {
                    // Folio is matched as text, so an input of 12 also matches folios such as 112
                    // or 1203.
                    folio = String.Format("{0} like ('%{1}%')", "todos.Folio", Escapar(this.folio));
                }
                return folio;
            }
        }

        public string RfcEmisorRazonSocial
        {
            get
            {
                String rfcEmisor = "";
                String razonSocialEmisor = "";
                String rfc_Razonsocial = "";
                // Null or empty leaves the result empty; otherwise both LIKE conditions use the
                // same escaped text.
                if (this.rfcEmisorRazonSocial != null && this.rfcEmisorRazonSocial.Length > 0)
                {
                    // One input is matched against both the RFC column and the business name
                    // column, and the two are ORed inside parentheses so the OR does not bind to
                    // other AND clauses.
                    rfcEmisor = String.Format("{0} like ('%{1}%')", "todos.RFC_Emisor", Escapar(this.rfcEmisorRazonSocial));
                    razonSocialEmisor = String.Format("{0} like ('%{1}%')", "todos.RazonSocialEmisor", Escapar(this.rfcEmisorRazonSocial));
                    rfc_Razonsocial = String.Format("({0} OR {1})", rfcEmisor, razonSocialEmisor);
                }
                return rfc_Razonsocial;
            }
        }

        public string RfcReceptorRazonSocial
        {
            get
            {
                String rfcReceptor = "";
                String RSRecepto = "";
                String rfc_RazonSocial = "";
                if (this.rfcReceptorRazonSocial != null && this.rfcReceptorRazonSocial.Length > 0)
                {
                    rfcReceptor = String.Format("{0} like ('%{1}%')", "todos.RFC_Receptor", Escapar(this.rfcReceptorRazonSocial));
                    RSRecepto = String.Format("{0} like ('%{1}%')", "todos.RazonSocialReceptor", Escapar(this.rfcReceptorRazonSocial));
                    // Receiver counterpart of RfcEmisorRazonSocial, built the same way against
                    // RFC_Receptor and RazonSocialReceptor and grouped in parentheses for the same
                    // reason.
                    rfc_RazonSocial = String.Format("({0} OR {1})", rfcReceptor, RSRecepto);
                }
                return rfc_RazonSocial;
            }
        }

        public string Status
        {
            get
            {
                String status = "";
                if (this.status != null && this.status.Length > 0)
                {
                    // Status is compared with LIKE, so a partial status text matches every status
                    // that contains it.
                    status = String.Format("{0} like ('%{1}%')", "todos.Status", Escapar(this.status));
                }
                return status;
            }
        }

        public string TipoListado
        {
            get
            {
                String tipoListado = "";
                if (this.tipoListado != null && this.tipoListado.Length > 0)
                {
                    tipoListado = String.Format("{0} like ('%{1}%')", "todos.Procedencia", Escapar(this.tipoListado));
                }
                return tipoListado;
            }
        }

        public string TipoComprobante
        {
            get
            {
                String tipo = "";
                if (this.tipo != null && this.tipo.Length > 0)
                {
                    tipo = String.Format("{0} like ('%{1}%')", "todos.TipoComprobante", Escapar(this.tipo));
                }
                return tipo;
            }
        }

        public string Version
        {
            get
            {
                String version = "";
                if (this.version != null && this.version.Length > 0)
                {
                    // Version also matches by substring, so a short version text can match more
                    // than one version.
                    version = String.Format("{0} like ('%{1}%')", "todos.Version", Escapar(this.version));
                }
                return version;
            }
        }

        public string Movimiento
        {
            get
            {
                String movimiento = "";
                if (this.movimiento != null && this.movimiento.Length > 0)
                {
                    // Movimiento follows the same null, empty and substring rules as the other
                    // text filters.
                    movimiento = String.Format("{0} like ('%{1}%')", "todos.Movimiento", Escapar(this.movimiento));
                }
                return movimiento;
            }
        }

        public string FechaEmision
        {
            get
            {
                String fecha = "";
                // The date range applies only when isFecha is set; otherwise fechaDesde and
                // fechaHasta are ignored.
                if (this.isFecha)
                {
                    // The time parts in these format strings are literal text. DATE() then drops
                    // the time again, so the range runs from DATE('2024-01-05') to
                    // DATE('2024-01-31').
                    String desde = String.Format("{0:yyyy-MM-dd 00:00:00}", this.fechaDesde);
                    // The upper bound comes from fechaHasta while the lower comes from fechaDesde;
                    // if fechaDesde is later than fechaHasta, BETWEEN matches no row.
                    String hasta = String.Format("{0:yyyy-MM-dd 23:59:59}", this.fechaHasta);
                    // BETWEEN includes both ends and both bounds are whole days, so rows dated on
                    // the first day and on the last day are both kept.
                    fecha = String.Format("(DATE({0}) BETWEEN DATE('{1}') AND DATE('{2}'))", "todos.Fecha", desde, hasta);
                }
                return fecha;
            }
        }

        public string BusquedaAvanzada
        {
            get
            {
                String busquedaAvanzada = "";
                // Same null and empty rule as the single-field filters; otherwise the one escaped
                // text is used for every column.
                if (this.busquedaAvanzada != null && this.busquedaAvanzada.Length > 0)
                {
                    // The same free text is tested against twenty columns, including dates and
                    // amounts, so a number typed here can match a total or a date as well as a
                    // folio.
                    String procedencia = String.Format("{0} like ('%{1}%')", "todos.Procedencia", Escapar(this.busquedaAvanzada));
                    // Each condition calls Escapar again on the same input, which yields the same
                    // escaped text each time.
                    String version = String.Format("{0} like ('%{1}%')", "todos.Version", Escapar(this.busquedaAvanzada));
                    String rfcEmisor = String.Format("{0} like ('%{1}%')", "todos.RFC_Emisor", Escapar(this.busquedaAvanzada));
                    String razonSocialEmisor = String.Format("{0} like ('%{1}%')", "todos.RazonSocialEmisor", Escapar(this.busquedaAvanzada));
                    String rfcReceptor = String.Format("{0} like ('%{1}%')", "todos.RFC_Receptor", Escapar(this.busquedaAvanzada));
                    String razonSocialReceptor = String.Format("{0} like ('%{1}%')", "todos.RazonSocialReceptor", Escapar(this.busquedaAvanzada));
                    String fecha = String.Format("{0} like ('%{1}%')", "todos.Fecha", Escapar(this.busquedaAvanzada));
                    String tipo = String.Format("{0} like ('%{1}%')", "todos.TipoComprobante", Escapar(this.busquedaAvanzada));
                    String serie = String.Format("{0} like ('%{1}%')", "todos.Serie", Escapar(this.busquedaAvanzada));
                    String folio = String.Format("{0} like ('%{1}%')", "todos.Folio", Escapar(this.busquedaAvanzada));
                    String uuid = String.Format("{0} like ('%{1}%')", "todos.UUID", Escapar(this.busquedaAvanzada));
                    String status = String.Format("{0} like ('%{1}%')", "todos.Status", Escapar(this.busquedaAvanzada));
                    String metodoPago = String.Format("{0} like ('%{1}%')", "todos.MetodoPago", Escapar(this.busquedaAvanzada));
                    String subtotal = String.Format("{0} like ('%{1}%')", "todos.SubTotal", Escapar(this.busquedaAvanzada));
                    String totalRetenidos = String.Format("{0} like ('%{1}%')", "todos.TotalRetenidos", Escapar(this.busquedaAvanzada));
                    String totalTrasladado = String.Format("{0} like ('%{1}%')", "todos.TotalTrasladado", Escapar(this.busquedaAvanzada));
                    String descuento = String.Format("{0} like ('%{1}%')", "todos.Descuento", Escapar(this.busquedaAvanzada));
                    String total = String.Format("{0} like ('%{1}%')", "todos.Total", Escapar(this.busquedaAvanzada));
                    String movimiento = String.Format("{0} like ('%{1}%')", "todos.Movimiento", Escapar(this.busquedaAvanzada));
                    String descripcion = String.Format("{0} like ('%{1}%')", "todos.Descripcion", Escapar(this.busquedaAvanzada));
                    // The twenty conditions are wrapped in one pair of parentheses so the whole OR
                    // group combines safely with the other filters. The last two arguments are in
                    // a different order from their declarations, which does not change an OR.
                    busquedaAvanzada = String.Format("({0} OR {1} OR {2} OR {3} OR {4} OR {5} OR {6} OR {7} OR {8} OR {9} OR {10} OR {11} OR {12} OR {13} OR {14} OR {15} OR {16} OR {17} OR {18} OR {19})",
                    procedencia, version, rfcEmisor, razonSocialEmisor, rfcReceptor, razonSocialReceptor, fecha, tipo, serie, folio, uuid,
                    status, metodoPago, subtotal, totalRetenidos, totalTrasladado, descuento, total, descripcion, movimiento);
                }
                return busquedaAvanzada;
            }
        }

        /// <summary>
        /// Only the listed sort keys are accepted, and every value is a fixed column name, so no
        /// user text reaches ORDER BY. Any other value throws, for example a catalogue-only key
        /// such as RFC.
        /// </summary>
        public string OrderByListado
        {
            get
            {
                string orderBy = "";
                // Each case writes only a constant column name with no direction, so SQL sorts
                // ascending by default.
                switch (this.tipoOrderByListados)
                {

                    case TipoOrderByListados.PROCEDENCIA:
                        orderBy = String.Format(" Order by {0} ", "todos.Procedencia");
                        break;
                    case TipoOrderByListados.VERSION:
                        orderBy = String.Format(" Order by {0} ", "todos.Version");
                        break;
                    case TipoOrderByListados.RFC_EMISOR:
                        orderBy = String.Format(" Order by {0} ", "todos.RFC_Emisor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                        orderBy = String.Format(" Order by {0} ", "todos.RazonSocialEmisor");
                        break;
                    case TipoOrderByListados.RFC_RECEPTOR:
                        orderBy = String.Format(" Order by {0} ", "todos.RFC_Receptor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                        orderBy = String.Format(" Order by {0} ", "todos.RazonSocialReceptor");
                        break;
                    case TipoOrderByListados.FECHA_EMISION:
                        orderBy = String.Format(" Order by {0} ", "todos.Fecha");
                        break;
                    case TipoOrderByListados.TIPO_COMPROBANTE:
                        orderBy = String.Format(" Order by {0} ", "todos.TipoComprobante");
                        break;
                    case TipoOrderByListados.SERIE:
                        orderBy = String.Format(" Order by {0} ", "todos.Serie");
                        break;
                    case TipoOrderByListados.FOLIO:
                        orderBy = String.Format(" Order by {0} ", "todos.Folio");
                        break;
                    case TipoOrderByListados.UUID:
                        orderBy = String.Format(" Order by {0} ", "todos.UUID");
                        break;
                    case TipoOrderByListados.STATUS:
                        orderBy = String.Format(" Order by {0} ", "todos.Status");
                        break;
                    case TipoOrderByListados.METODO_PAGO:
                        orderBy = String.Format(" Order by {0} ", "todos.MetodoPago");
                        break;
                    case TipoOrderByListados.SUBTOTAL:
                        orderBy = String.Format(" Order by {0} ", "todos.Subtotal");
                        break;
                    case TipoOrderByListados.TT_IMP_RETENIDOS:
                        orderBy = String.Format(" Order by {0} ", "todos.TotalRetenidos");
                        break;
                    case TipoOrderByListados.TT_IMP_TRASLADADOS:
                        orderBy = String.Format(" Order by {0} ", "todos.TotalTrasladado");
                        break;
                    case TipoOrderByListados.DESCUENTOS:
                        orderBy = String.Format(" Order by {0} ", "todos.Descuento");
                        break;
                    case TipoOrderByListados.TOTAL:
                        orderBy = String.Format(" Order by {0} ", "todos.Total");
                        break;
                    case TipoOrderByListados.FECHA_PROCESADO:
                        // FechaProcesado can be chosen for sorting even though no filter property
                        // in this class targets that column.
                        orderBy = String.Format(" Order by {0} ", "todos.FechaProcesado");
                        break;
                    case TipoOrderByListados.MOVIMIENTO:
                        orderBy = String.Format(" Order by {0} ", "todos.Movimiento");
                        break;
                    default:
                        // The exception is thrown when the property is read, not when the builder
                        // is constructed.
                        throw new System.Exception("Tipo de ordenamiento no permitida");
                }
                // The leading and trailing spaces let the clause be appended straight after other
                // query text without adding a separator.
                return orderBy;
            }
        }

    }
}
