/*
 * Turns a ParametrosBusquedaSQL into SQL fragments over columns qualified with sat. It follows the
 * same shape as the local builder but adds status, certifier, amount and cancellation columns. The
 * constructor copies every criterion once. Each getter then builds its fragment on demand: a
 * substring LIKE condition per filled filter, a whole-day range when isFecha is set, a 25-column
 * OR chain for free text, or an ORDER BY clause. Filters return an empty string when their input
 * is null or empty, OrderByListado throws on a sort type it does not map, and every text value is
 * escaped by EscaparValor before it goes between single quotes.
 */
using System;
using System.Linq;
using Common.src.Model.Parametros;
using Common.src.Enum;

namespace Negocio.src.Builder.ParametroSql
{
    /// <summary>
    /// Getters only read fields, so they can be read in any order and more than once; each read
    /// builds a new string.
    /// </summary>
    public class ParametrosBusquedaSqlListadoSATBuilder
    {
        /// <summary>
        /// Text criteria. The matching getter turns each one into its own condition, and null or
        /// empty means no condition.
        /// </summary>
        private string rfcReceptorRazonSocial;
        private string rfcEmisorRazonSocial;
        private string uuid;
        private string serie;
        private string folio;
        /// <summary>
        /// Status filter, which the local builder has no counterpart for; it is searched in
        /// sat.Status.
        /// </summary>
        private string status;
        private string tipo;
        private string version;
        private readonly string movimiento;
        /// <summary>
        /// Day range bounds, used only together and only when isFecha is true.
        /// </summary>
        private readonly DateTime fechaDesde;
        private readonly DateTime fechaHasta;
        private bool isFecha;
        private readonly string busquedaAvanzada;
        private readonly TipoOrderByListados tipoOrderByListados;

        /// <summary>
        /// Copies the criteria into fields. Strings and DateTime are immutable and the enum is a
        /// value, so later edits to the parameter object do not alter this builder. A null argument
        /// throws NullReferenceException.
        /// </summary>
        public ParametrosBusquedaSqlListadoSATBuilder(ParametrosBusquedaSQL parametrosBusquedaSql)
        {
            this.uuid = parametrosBusquedaSql.UUID;
            this.serie = parametrosBusquedaSql.Serie;
            this.folio = parametrosBusquedaSql.Folio;
            this.rfcEmisorRazonSocial = parametrosBusquedaSql.RFCEmisorRazonSocial;
            this.rfcReceptorRazonSocial = parametrosBusquedaSql.RFCReceptorRazonSocial;
            this.status = parametrosBusquedaSql.Status;
            this.tipo = parametrosBusquedaSql.Tipo;
            this.version = parametrosBusquedaSql.Version;
            this.movimiento = parametrosBusquedaSql.Movimiento;
            this.fechaDesde = parametrosBusquedaSql.FechaDesde;
            this.fechaHasta = parametrosBusquedaSql.FechaHasta;
            this.busquedaAvanzada = parametrosBusquedaSql.BusquedaAvanzada;
            this.tipoOrderByListados = parametrosBusquedaSql.TipoOrderByListados;
            this.isFecha = parametrosBusquedaSql.isFecha;
        }

        /// <summary>
        /// Doubles each backslash and each single quote so the value stays inside its SQL string
        /// literal: O'Brien becomes O''Brien, and a\b becomes a\\b. Null comes back as null.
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
                // Count() here is the LINQ count of the string's characters, the same test as
                // Length > 0: null and empty skip the search and return an empty string.
                if (busquedaAvanzada != null && busquedaAvanzada.Count() > 0)
                {
                    // Escaped once and shared by all 25 conditions.
                    string valor = EscaparValor(busquedaAvanzada);
                    string UUIDSAT = string.Format("{0} like ('%{1}%')", "sat.UUID", valor);
                    string VersionSAT = string.Format("{0} like ('%{1}%')", "sat.Version", valor);
                    string movimientoSAT = string.Format("{0} like ('%{1}%')", "sat.Movimiento", valor);
                    string RFCEmisorSAT = string.Format("{0} like ('%{1}%')", "sat.RFC_Emisor", valor);
                    string NombreEmisor = string.Format("{0} like ('%{1}%')", "sat.RazonSocialEmisor", valor);
                    string RFCReceptor = string.Format("{0} like ('%{1}%')", "sat.RFC_Receptor", valor);
                    string NombreReceptor = string.Format("{0} like ('%{1}%')", "sat.RazonSocialReceptor", valor);
                    string PacCertificador = string.Format("{0} like ('%{1}%')", "sat.PacCertificador", valor);
                    // Date and amount columns such as Fecha, Subtotal and Total are also matched
                    // with LIKE as substrings, not by range or equality.
                    string FechaEmisionSAT = string.Format("{0} like ('%{1}%')", "sat.Fecha", valor);
                    string TipoComprobanteSAT = string.Format("{0} like ('%{1}%')", "sat.TipoComprobante", valor);
                    string SerieSAT = string.Format("{0} like ('%{1}%')", "sat.Serie", valor);
                    string FolioSAT = string.Format("{0} like ('%{1}%')", "sat.Folio", valor);
                    // Unlike the local chain, this one also searches the status column.
                    string StatusSAT = string.Format("{0} like ('%{1}%')", "sat.Status", valor);
                    string MetodoPagoSAT = string.Format("{0} like ('%{1}%')", "sat.MetodoPago", valor);
                    string FormaPagoSAT = string.Format("{0} like ('%{1}%')", "sat.FormaPago", valor);
                    string CondicionesPagoSAT = string.Format("{0} like ('%{1}%')", "sat.CondicionesPago", valor);
                    string DescripcionSAT = string.Format("{0} like ('%{1}%')", "sat.Descripcion", valor);
                    string MonedaSAT = string.Format("{0} like ('%{1}%')", "sat.Moneda", valor);
                    string TipoCambioSAT = string.Format("{0} like ('%{1}%')", "sat.TipoCambio", valor);
                    string LugarExpedicionSAT = string.Format("{0} like ('%{1}%')", "sat.LugarExpedicion", valor);
                    string SubtotalSAT = string.Format("{0} like ('%{1}%')", "sat.Subtotal", valor);
                    string DescuentoSAT = string.Format("{0} like ('%{1}%')", "sat.Descuento", valor);
                    string TotalSAT = string.Format("{0} like ('%{1}%')", "sat.Total", valor);
                    string TotalTrasladadoSAT = string.Format("{0} like ('%{1}%')", "sat.TotalTrasladado", valor);
                    string TotalRetenidosSAT = string.Format("{0} like ('%{1}%')", "sat.TotalRetenidos", valor);

                    // Joins the 25 conditions with OR through placeholders {0} to {24}, in the
                    // same order as the arguments. Adding a column means adding both a placeholder
                    // and an argument; a placeholder with no matching argument makes string.Format
                    // throw FormatException. The result starts with a space and has no outer
                    // parentheses, so AND conditions placed next to it bind tighter than this
                    // chain unless the caller adds brackets.
                    busqueda = string.Format(" {0} OR {1} OR {2} OR {3} OR {4} OR {5} OR {6} OR {7} OR {8} OR {9} OR {10} OR {11} OR {12} OR {13} OR {14} OR {15} OR {16} OR {17} OR {18} OR {19} OR {20} OR {21} OR {22} OR {23} OR {24}"
                        , UUIDSAT, VersionSAT, movimientoSAT, RFCEmisorSAT, NombreEmisor, RFCReceptor, NombreReceptor, PacCertificador, FechaEmisionSAT, TipoComprobanteSAT, SerieSAT, FolioSAT, StatusSAT, MetodoPagoSAT, FormaPagoSAT, CondicionesPagoSAT, DescripcionSAT, MonedaSAT, TipoCambioSAT, LugarExpedicionSAT, SubtotalSAT, DescuentoSAT, TotalSAT, TotalTrasladadoSAT, TotalRetenidosSAT);
                }
                return busqueda;
            }
        }

        public string OrderByListado
        {
            get
            {
                // Each case maps a sort type to one sat column. The clause has spaces on both
                // sides for direct appending and names no direction, so ordering follows SQL's
                // ascending default.
                string orderBy = "";
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.VERSION:
                        orderBy = string.Format(" Order by {0} ", "sat.Version");
                        break;
                    case TipoOrderByListados.RFC_EMISOR:
                        orderBy = string.Format(" Order by {0} ", "sat.RFC_Emisor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                        orderBy = string.Format(" Order by {0} ", "sat.RazonSocialEmisor");
                        break;
                    case TipoOrderByListados.RFC_RECEPTOR:
                        orderBy = string.Format(" Order by {0} ", "sat.RFC_Receptor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                        orderBy = string.Format(" Order by {0} ", "sat.RazonSocialReceptor");
                        break;
                    case TipoOrderByListados.FECHA_EMISION:
                        orderBy = string.Format(" Order by {0} ", "sat.Fecha");
                        break;
                    case TipoOrderByListados.TIPO_COMPROBANTE:
                        orderBy = string.Format(" Order by {0} ", "sat.TipoComprobante");
                        break;
                    case TipoOrderByListados.SERIE:
                        orderBy = string.Format(" Order by {0} ", "sat.Serie");
                        break;
                    case TipoOrderByListados.FOLIO:
                        orderBy = string.Format(" Order by {0} ", "sat.Folio");
                        break;
                    case TipoOrderByListados.UUID:
                        orderBy = string.Format(" Order by {0} ", "sat.UUID");
                        break;
                    case TipoOrderByListados.STATUS:
                        orderBy = string.Format(" Order by {0} ", "sat.Status");
                        break;
                    case TipoOrderByListados.METODO_PAGO:
                        orderBy = string.Format(" Order by {0} ", "sat.MetodoPago");
                        break;
                    case TipoOrderByListados.FORMA_PAGO:
                        orderBy = string.Format(" Order by {0} ", "sat.FormaPago");
                        break;
                    case TipoOrderByListados.CONDICION_PAGO:
                        orderBy = string.Format(" Order by {0} ", "sat.CondicionesPago");
                        break;
                    case TipoOrderByListados.DESCRIPCION:
                        orderBy = string.Format(" Order by {0} ", "sat.Descripcion");
                        break;
                    case TipoOrderByListados.SUBTOTAL:
                        orderBy = string.Format(" Order by {0} ", "sat.Subtotal");
                        break;
                    case TipoOrderByListados.TT_IMP_TRASLADADOS:
                        orderBy = string.Format(" Order by {0} ", "sat.TotalTrasladado");
                        break;
                    case TipoOrderByListados.TT_IMP_RETENIDOS:
                        orderBy = string.Format(" Order by {0} ", "sat.TotalRetenidos");
                        break;
                    case TipoOrderByListados.DESCUENTOS:
                        orderBy = string.Format(" Order by {0} ", "sat.Descuento");
                        break;
                    case TipoOrderByListados.TOTAL:
                        orderBy = string.Format(" Order by {0} ", "sat.Total");
                        break;
                    case TipoOrderByListados.MONEDA:
                        orderBy = string.Format(" Order by {0} ", "sat.Moneda");
                        break;
                    case TipoOrderByListados.TIPO_CAMBIO:
                        orderBy = string.Format(" Order by {0} ", "sat.TipoCambio");
                        break;
                    case TipoOrderByListados.LUGAR_EXPEDICION:
                        orderBy = string.Format(" Order by {0} ", "sat.LugarExpedicion");
                        break;
                    case TipoOrderByListados.FECHA_PROCESADO:
                        orderBy = string.Format(" Order by {0} ", "sat.FechaProcesado");
                        break;
                    case TipoOrderByListados.MOVIMIENTO:
                        orderBy = string.Format(" Order by {0} ", "sat.Movimiento");
                        break;
                    // PACCERTIFICADOR and FECHA_CANCELACION are sortable here but not in the local
                    // builder.
                    case TipoOrderByListados.PACCERTIFICADOR:
                        orderBy = string.Format(" Order by {0} ", "sat.PacCertificador");
                        break;
                    case TipoOrderByListados.FECHA_CANCELACION:
                        orderBy = string.Format(" Order by {0} ", "sat.FechaCancelacion");
                        break;
                    // Any other type, FECHA_CERTIFICACION for one, throws instead of producing an
                    // empty clause.
                    default:
                        throw new Exception("Tipo de ordenamiento no permitida");
                }

                return orderBy;
            }
        }

        public string UUID
        {
            get
            {
                // An empty result means no UUID filter; otherwise the match is by substring, so a
                // partial UUID still finds the record.
                string uuids = "";
                if (uuid != null && uuid.Length > 0)
                {
                    uuids = string.Format("{0} like ('%{1}%')", "sat.UUID", EscaparValor(uuid));

                }
                return uuids;
            }
        }

        public string Serie
        {
            get
            {
                string series = "";
                if (serie != null && serie.Length > 0)
                {
                    series = string.Format("{0} like ('%{1}%')", "sat.Serie", EscaparValor(serie));
                }
                return series;
            }
        }

        public string Folio
        {
            get
            {
                string folios = "";
                if (folio != null && folio.Length > 0)
                {
                    folios = string.Format("{0} like ('%{1}%')", "sat.Folio", EscaparValor(folio));
                }
                return folios;
            }
        }

        public string RfcEmisorRazonSocial
        {
            get
            {
                string rfcsEmisoresReceptores = "";
                string rfcsEmisores = "";
                string razonSocialEmisores = "";

                // One input is tested against both issuer RFC and issuer name: ABC gives
                // (sat.RFC_Emisor like ('%ABC%') OR sat.RazonSocialEmisor like ('%ABC%')). The
                // parentheses keep the OR pair together when it is combined with other filters
                // through AND.
                if (rfcEmisorRazonSocial != null && rfcEmisorRazonSocial.Length > 0)
                {
                    rfcsEmisores = string.Format("{0} like ('%{1}%')", "sat.RFC_Emisor", EscaparValor(rfcEmisorRazonSocial));
                    razonSocialEmisores = string.Format("{0} like ('%{1}%')", "sat.RazonSocialEmisor", EscaparValor(rfcEmisorRazonSocial));
                    rfcsEmisoresReceptores = string.Format("({0} OR {1})", rfcsEmisores, razonSocialEmisores);
                }
                return rfcsEmisoresReceptores;
            }
        }

        public string RfcReceptorRazonSocial
        {
            get
            {
                string rfcsEmisoresReceptores = "";
                string rfcsReceptores = "";
                string razonSocialReceptores = "";

                // Same as RfcEmisorRazonSocial, applied to the receiver's RFC and name columns.
                if (rfcReceptorRazonSocial != null && rfcReceptorRazonSocial.Length > 0)
                {
                    rfcsReceptores = string.Format("{0} like ('%{1}%')", "sat.RFC_Receptor", EscaparValor(rfcReceptorRazonSocial));
                    razonSocialReceptores = string.Format("{0} like ('%{1}%')", "sat.RazonSocialReceptor", EscaparValor(rfcReceptorRazonSocial));
                    rfcsEmisoresReceptores = string.Format("({0} OR {1})", rfcsReceptores, razonSocialReceptores);
                }
                return rfcsEmisoresReceptores;
            }
        }

        public string Status
        {
            get
            {
                string statuss = "";
                // Substring match on sat.Status; an empty string when no status was given.
                if (status != null && status.Length > 0)
                {
                    statuss = string.Format("{0} like ('%{1}%')", "sat.Status", EscaparValor(status));
                }
                return statuss;
            }
        }
        public string Movimiento
        {
            get
            {
                string movimientos = "";
                // Substring match on sat.Movimiento; empty when the criterion is null or empty.
                if (movimiento != null && movimiento.Length > 0)
                {
                    movimientos = string.Format("{0} like ('%{1}%')", "sat.Movimiento", EscaparValor(movimiento));
                }
                return movimientos;
            }
        }

        public string TipoComprobante
        {
            get
            {
                string tipoComprobante = "";
                // Tipo is matched as a substring of sat.TipoComprobante, so a short value matches
                // any type that contains it.
                if (tipo != null && tipo.Length > 0)
                {
                    tipoComprobante = string.Format("{0} like ('%{1}%')", "sat.TipoComprobante", EscaparValor(tipo));
                }
                return tipoComprobante;
            }
        }

        public string Version
        {
            get
            {
                string versions = "";
                // Substring match on sat.Version, so a partial value also matches longer versions
                // that contain it.
                if (version != null && version.Length > 0)
                {
                    versions = string.Format("{0} like ('%{1}%')", "sat.Version", EscaparValor(version));
                }
                return versions;
            }
        }

        public string FechaEmision
        {
            get
            {
                string fechas = "";
                // Whether the range applies depends on isFecha. Both bounds are always used
                // together, so a range open at one end cannot be expressed.
                if (fechaDesde != null && fechaHasta != null && isFecha)
                {
                    // DATE() on both sides of BETWEEN drops the clock times written into these
                    // strings, so the comparison is by whole days and both end days are included
                    // in full.
                    string dia_inicio = String.Format("{0:yyyy-MM-dd 00:00:00}", fechaDesde);
                    string dia_fin = String.Format("{0:yyyy-MM-dd 23:59:59}", fechaHasta);
                    // Filters on sat.Fecha, the same column that FECHA_EMISION sorts by.
                    fechas = string.Format("(DATE({0}) BETWEEN DATE('{1}') AND DATE('{2}'))", "sat.Fecha", dia_inicio, dia_fin);
                }
                return fechas;
            }
        }
    }
}
