/*
 * Turns the search criteria in a ParametrosBusquedaSQL into SQL fragments over columns qualified
 * with local. The constructor copies the criteria into fields once. Each property getter then
 * builds one fragment on demand: a substring LIKE condition per filled filter, a whole-day date
 * range, an OR chain for free-text search, or an ORDER BY clause. Filter getters return an empty
 * string when their input is null or empty, while OrderByListado throws for sort types it has no
 * column for. Every text value goes through EscaparValor before it is placed between single
 * quotes.
 */
using System;
using Common.src.Model.Parametros;
using Common.src.Enum;

namespace Negocio.src.Builder.ParametroSql
{
    /// <summary>
    /// Getters only read fields, so they can be read in any order and more than once; each read
    /// builds a fresh string.
    /// </summary>
    public class ParametrosBusquedaSqlListadoLocalBuilder
    {
        /// <summary>
        /// Free text matched against many columns at once by BusquedaAvanzada; null or empty turns
        /// the search off.
        /// </summary>
        private readonly string busquedaAvanzada;
        /// <summary>
        /// Sort selector; only the cases listed in OrderByListado are accepted, and the rest throw.
        /// </summary>
        private readonly TipoOrderByListados tipoOrderByListados;
        private readonly string uuid;
        private readonly string serie;
        private readonly string folio;
        /// <summary>
        /// One input that is searched against both the issuer RFC column and the issuer name
        /// column.
        /// </summary>
        private readonly string rfcEmisorRazonSocial;
        private readonly string rfcReceptorRazonSocial;
        private readonly string tipo;
        private readonly string version;
        /// <summary>
        /// Bounds of the day range; they take effect only together and only when isFecha is true.
        /// </summary>
        private readonly DateTime fechaDesde;
        private readonly DateTime fechaHasta;
        /// <summary>
        /// Switch for the date filter; when it is false, FechaEmision returns an empty string
        /// whatever the dates hold.
        /// </summary>
        private readonly bool isFecha;
        private readonly string movimiento;

        /// <summary>
        /// Copies each criterion out of the parameter object. Strings and DateTime are immutable
        /// and the enum is a value, so later edits to that object do not reach an existing builder.
        /// A null argument throws NullReferenceException on the first read.
        /// </summary>
        public ParametrosBusquedaSqlListadoLocalBuilder(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            this.uuid = ParametrosBusquedaSQL.UUID;
            this.serie = ParametrosBusquedaSQL.Serie;
            this.folio = ParametrosBusquedaSQL.Folio;
            this.rfcEmisorRazonSocial = ParametrosBusquedaSQL.RFCEmisorRazonSocial;
            this.rfcReceptorRazonSocial = ParametrosBusquedaSQL.RFCReceptorRazonSocial;
            this.tipo = ParametrosBusquedaSQL.Tipo;
            this.movimiento = ParametrosBusquedaSQL.Movimiento;
            this.version = ParametrosBusquedaSQL.Version;
            this.fechaDesde = ParametrosBusquedaSQL.FechaDesde;
            this.fechaHasta = ParametrosBusquedaSQL.FechaHasta;
            this.isFecha = ParametrosBusquedaSQL.isFecha;
            this.busquedaAvanzada = ParametrosBusquedaSQL.BusquedaAvanzada;
            this.tipoOrderByListados = ParametrosBusquedaSQL.TipoOrderByListados;
        }

        /// <summary>
        /// Doubles every backslash and every single quote so the value can sit between the single
        /// quotes of a SQL literal: O'Brien becomes O''Brien, and a\b becomes a\\b. Null comes back
        /// as null.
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
                // Null and empty both mean no free-text search, and the getter then returns an
                // empty string.
                if(busquedaAvanzada != null && busquedaAvanzada.Length > 0)
                {
                    // Escaped once and reused by all 17 column conditions below.
                    string valor = EscaparValor(busquedaAvanzada);
                    // Each condition puts % on both sides of the value, which makes it a substring
                    // match: the value 12 matches any column whose text contains 12 anywhere.
                    string UUID = string.Format("{0} like ('%{1}%')", "local.UUID", valor);
                    string Version = string.Format("{0} like ('%{1}%')", "local.Version", valor);
                    string RFCEmisor = string.Format("{0} like ('%{1}%')", "local.RFC_Emisor", valor);
                    string NombreEmisor = string.Format("{0} like ('%{1}%')", "local.RazonSocialEmisor", valor);
                    string RFCReceptor = string.Format("{0} like ('%{1}%')", "local.RFC_Receptor", valor);
                    string NombreReceptor = string.Format("{0} like ('%{1}%')", "local.RazonSocialReceptor", valor);
                    string Descripcion = string.Format("{0} like ('%{1}%')", "local.Descripcion", valor);
                    string TipoComprobante = string.Format("{0} like ('%{1}%')", "local.TipoComprobante", valor);
                    string Serie = string.Format("{0} like ('%{1}%')", "local.Serie", valor);
                    string Folio = string.Format("{0} like ('%{1}%')", "local.Folio", valor);
                    string MetodoPago = string.Format("{0} like ('%{1}%')", "local.MetodoPago", valor);
                    string FormaPago = string.Format("{0} like ('%{1}%')", "local.FormaPago", valor);
                    string CondicionesPago = string.Format("{0} like ('%{1}%')", "local.CondicionesPago", valor);
                    string Moneda = string.Format("{0} like ('%{1}%')", "local.Moneda", valor);
                    string TipoCambio = string.Format("{0} like ('%{1}%')", "local.TipoCambio", valor);
                    string LugarExpedicion = string.Format("{0} like ('%{1}%')", "local.LugarExpedicion", valor);
                    string movimiento = string.Format("{0} like ('%{1}%')", "local.Movimiento", valor);
                    
                    // Joins the 17 conditions with OR, so a row qualifies if any one column
                    // contains the text. The result starts with a space and has no outer
                    // parentheses. Because AND binds tighter than OR, an AND condition placed next
                    // to it groups with only one neighbouring term, not the whole chain, unless
                    // the caller adds brackets.
                    busqueda = string.Format(" {0} OR {1} OR {2} OR {3} OR {4} OR {5} OR {6} OR {7} OR {8} OR {9} OR {10} OR {11} OR {12} OR {13} OR {14} OR {15} OR {16}"
                        , UUID, Version, RFCEmisor, NombreEmisor, RFCReceptor, NombreReceptor, TipoComprobante, Serie, Folio, MetodoPago, FormaPago, CondicionesPago, Moneda, TipoCambio, LugarExpedicion, Descripcion, movimiento);
                }
                return busqueda;
            }
        }

        public string OrderByListado
        {
            get
            {
                // Each case maps one sort type to one local column. The clause has spaces on both
                // sides so it can be appended directly, and it names no direction, so SQL's
                // ascending default applies.
                string orderBy = "";
                switch (tipoOrderByListados)
                {
                    case TipoOrderByListados.VERSION:
                        orderBy = string.Format(" Order by {0} ", "local.Version");
                        break;
                    case TipoOrderByListados.RFC_EMISOR:
                        orderBy = string.Format(" Order by {0} ", "local.RFC_Emisor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                        orderBy = string.Format(" Order by {0} ", "local.RazonSocialEmisor");
                        break;
                    case TipoOrderByListados.RFC_RECEPTOR:
                        orderBy = string.Format(" Order by {0} ", "local.RFC_Receptor");
                        break;
                    case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                        orderBy = string.Format(" Order by {0} ", "local.RazonSocialReceptor");
                        break;
                    case TipoOrderByListados.FECHA_EMISION:
                        orderBy = string.Format(" Order by {0} ", "local.Fecha");
                        break;
                    case TipoOrderByListados.TIPO_COMPROBANTE:
                        orderBy = string.Format(" Order by {0} ", "local.TipoComprobante");
                        break;
                    case TipoOrderByListados.SERIE:
                        orderBy = string.Format(" Order by {0} ", "local.Serie");
                        break;
                    case TipoOrderByListados.FOLIO:
                        orderBy = string.Format(" Order by {0} ", "local.Folio");
                        break;
                    case TipoOrderByListados.UUID:
                        orderBy = string.Format(" Order by {0} ", "local.UUID");
                        break;
                    case TipoOrderByListados.METODO_PAGO:
                        orderBy = string.Format(" Order by {0} ", "local.MetodoPago");
                        break;
                    case TipoOrderByListados.FORMA_PAGO:
                        orderBy = string.Format(" Order by {0} ", "local.FormaPago");
                        break;
                    case TipoOrderByListados.CONDICION_PAGO:
                        orderBy = string.Format(" Order by {0} ", "local.CondicionesPago");
                        break;
                    case TipoOrderByListados.DESCRIPCION:
                        orderBy = string.Format(" Order by {0} ", "local.Descripcion");
                        break;
                    case TipoOrderByListados.SUBTOTAL:
                        orderBy = string.Format(" Order by {0} ", "local.Subtotal");
                        break;
                    case TipoOrderByListados.TT_IMP_TRASLADADOS:
                        orderBy = string.Format(" Order by {0} ", "local.TotalTrasladado");
                        break;
                    case TipoOrderByListados.TT_IMP_RETENIDOS:
                        orderBy = string.Format(" Order by {0} ", "local.TotalRetenidos");
                        break;
                    case TipoOrderByListados.DESCUENTOS:
                        orderBy = string.Format(" Order by {0} ", "local.Descuento");
                        break;
                    case TipoOrderByListados.TOTAL:
                        orderBy = string.Format(" Order by {0} ", "local.Total");
                        break;
                    case TipoOrderByListados.MONEDA:
                        orderBy = string.Format(" Order by {0} ", "local.Moneda");
                        break;
                    case TipoOrderByListados.TIPO_CAMBIO:
                        orderBy = string.Format(" Order by {0} ", "local.TipoCambio");
                        break;
                    case TipoOrderByListados.LUGAR_EXPEDICION:
                        orderBy = string.Format(" Order by {0} ", "local.LugarExpedicion");
                        break;
                    case TipoOrderByListados.FECHA_PROCESADO:
                        orderBy = string.Format(" Order by {0} ", "local.FechaProcesado");
                        break;
                    case TipoOrderByListados.MOVIMIENTO:
                        orderBy = string.Format(" Order by {0} ", "local.Movimiento");
                        break;
                    default:
                        // Sort types with no local column, such as STATUS, PACCERTIFICADOR,
                        // FECHA_CERTIFICACION and FECHA_CANCELACION, land here and throw instead
                        // of returning an empty clause.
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
                    uuids = string.Format("{0} like ('%{1}%')", "local.UUID", EscaparValor(uuid));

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
                    series = string.Format("{0} like ('%{1}%')", "local.Serie", EscaparValor(serie));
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
                    folios = string.Format("{0} like ('%{1}%')", "local.Folio", EscaparValor(folio));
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
                // The same input is tested against both RFC and company name: ABC yields
                // (local.RFC_Emisor like ('%ABC%') OR local.RazonSocialEmisor like ('%ABC%')). The
                // parentheses keep the pair together when it is joined to other filters with AND.
                if (rfcEmisorRazonSocial != null && rfcEmisorRazonSocial.Length > 0)
                {
                    rfcsEmisores = string.Format("{0} like ('%{1}%')", "local.RFC_Emisor", EscaparValor(rfcEmisorRazonSocial));
                    razonSocialEmisores = string.Format("{0} like ('%{1}%')", "local.RazonSocialEmisor", EscaparValor(rfcEmisorRazonSocial));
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
                // Mirrors RfcEmisorRazonSocial for the receiver's RFC and name columns, with the
                // same grouping in parentheses.
                if (rfcReceptorRazonSocial != null && rfcReceptorRazonSocial.Length > 0)
                {
                    rfcsReceptores = string.Format("{0} like ('%{1}%')", "local.RFC_Receptor", EscaparValor(rfcReceptorRazonSocial));
                    razonSocialReceptores = string.Format("{0} like ('%{1}%')", "local.RazonSocialReceptor", EscaparValor(rfcReceptorRazonSocial));
                    rfcsEmisoresReceptores = string.Format("({0} OR {1})", rfcsReceptores, razonSocialReceptores);
                }
                return rfcsEmisoresReceptores;
            }
        }

        public string TipoComprobante
        {
            get 
            {
                string tipoComprobante = "";
                if (tipo != null && tipo.Length > 0)
                {
                    // Tipo is matched as a substring of local.TipoComprobante, so a short value
                    // also matches any longer type that contains it.
                    tipoComprobante = string.Format("{0} like ('%{1}%')", "local.TipoComprobante", EscaparValor(tipo));
                }
                return tipoComprobante;
            }
        }

        public string Version
        {
            get 
            {
                string versions = "";
                if (version != null && version.Length > 0)
                {
                    versions = string.Format("{0} like ('%{1}%')", "local.Version", EscaparValor(version));
                }
                return versions;
            }
        }
        /// <summary>
        /// Same empty-or-LIKE pattern as the other single-column filters, applied to
        /// local.Movimiento.
        /// </summary>
        public string Movimiento
        {
            get
            {
                string movimientos = "";
                if (movimiento != null && movimiento.Length > 0)
                {
                    movimientos = string.Format("{0} like ('%{1}%')", "local.Movimiento", EscaparValor(movimiento));
                }
                return movimientos;
            }
        }

        public string FechaEmision
        {
            get 
            {
                string fechas = "";
                // Whether the range is built depends on isFecha. Both bounds are always used
                // together, so a range open at one end cannot be expressed here.
                if (fechaDesde != null && fechaHasta != null && isFecha)
                {
                    // DATE() on both sides of BETWEEN drops the clock times written here and
                    // compares whole days, so every record on fechaDesde's day and on fechaHasta's
                    // day is included.
                    string dia_inicio = String.Format("{0:yyyy-MM-dd 00:00:00}", fechaDesde);
                    string dia_fin = String.Format("{0:yyyy-MM-dd 23:59:59}", fechaHasta);
                    fechas = string.Format("(DATE({0}) BETWEEN DATE('{1}') AND DATE('{2}'))", "local.Fecha", dia_inicio, dia_fin);
                }
                return fechas;
            }
        }     
    }
}
