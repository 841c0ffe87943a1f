/*
 * Adds an ORDER BY to a SqlKata query for payment-receipt listings. orderColumnas maps a
 * TipoOrderByListados value to a payment column, qualifies it with AliasTabla.convertAliasPago,
 * and passes it with the direction text to selectASCOrDesc. orderASCOrDesc instead adds a fixed
 * newest-first date sort. Each method returns the query it received, so calls can be chained.
 */
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using SqlKata;

namespace Common.src.Utilerias.Consultas.Pagos.Ordenar
{
    /// <summary>
    /// Holds only static methods and no fields, and uses the same direction rule as the local
    /// sorting helper.
    /// </summary>
    public class OrdernarPagoUtil
    {
        /// <summary>
        /// Adds one ORDER BY clause for the chosen column. A type with no case here adds no
        /// ordering and raises no error.
        /// </summary>
        public static Query orderColumnas(Query queryFactory, ComprobantePago cfdiSAT, TipoOrderByListados tipoOrderByListados, string orderBy)
        {


            // Only the types listed below produce a sort. For example, SUBTOTAL with "asc" matches
            // no case and the query comes back with no new ORDER BY. STATUS, which the local
            // version rejects, is accepted here.
            switch (tipoOrderByListados)
            {
                case TipoOrderByListados.RFC_EMISOR:
                    // "RFCEmisor" and "RFCReceptor" are written without the underscore used in the
                    // local table's names, so these literals must not be copied between the two
                    // versions.
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago("RFCEmisor"), orderBy);
                    break;
                case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.RazonSocialEmisor), orderBy);
                    break;
                case TipoOrderByListados.RFC_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago("RFCReceptor"), orderBy);
                    break;
                case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.RazonSocialReceptor), orderBy);
                    break;
                case TipoOrderByListados.FECHA_EMISION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.Fecha), orderBy);
                    break;
                case TipoOrderByListados.TIPO_COMPROBANTE:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.TipoComprobante), orderBy);
                    break;
                case TipoOrderByListados.SERIE:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.Serie), orderBy);
                    break;
                case TipoOrderByListados.FOLIO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.Folio), orderBy);
                    break;
                case TipoOrderByListados.STATUS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.Status), orderBy);
                    break;
                case TipoOrderByListados.UUID:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.UUID), orderBy);
                    break;
                case TipoOrderByListados.METODO_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.MetodoPago), orderBy);
                    break;
                case TipoOrderByListados.FORMA_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.FormaPago), orderBy);
                    break;
                case TipoOrderByListados.TOTAL:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.Total), orderBy);
                    break;
                case TipoOrderByListados.MONEDA:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.Moneda), orderBy);
                    break;
                // TIPO_CAMBIO sorts by the TipoCambio column.
                case TipoOrderByListados.TIPO_CAMBIO:
                    // The name here is a literal, while the local version takes
                    // BuscarUtil.TipoCambio.
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago("TipoCambio"), orderBy);
                    break;
                case TipoOrderByListados.MOVIMIENTO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasPago(BuscarUtil.Movimiento), orderBy);
                    break;
            }


            // When no case matched, the query is returned exactly as it was received.
            return queryFactory;
        }
        /// <summary>
        /// Adds nothing when orderBy is null. "asc" in any case, with spaces around it, gives
        /// ascending; any other non-null value gives descending.
        /// </summary>
        private static Query selectASCOrDesc(Query queryFactory, string dato, string orderBy)
        {

            if (orderBy != null)
            {
                if (orderBy.ToUpper().Trim() == "ASC")
                {
                    // Ascending is written as raw SQL, so dato is put into the statement as is and
                    // must be a known column expression, never user input.
                    queryFactory.OrderByRaw(dato + " ASC");
                }
                else
                {
                    // Descending passes dato to OrderByDesc as a column name rather than as raw
                    // text. Only the ascending path depends on dato being a plain column
                    // expression.
                    queryFactory.OrderByDesc(dato);
                }
            }

            return queryFactory;
        }

        /// <summary>
        /// Always orders by date, newest first, whatever comprobantePago holds.
        /// </summary>
        public static Query orderASCOrDesc(Query queryFactory, ComprobantePago comprobantePago)
        {

            // BuscarUtil.Fecha goes straight to OrderByDesc without convertAliasPago. Whenever
            // that helper changes the name, the column used here differs from the one
            // orderColumnas builds for FECHA_EMISION.
            queryFactory.OrderByDesc(BuscarUtil.Fecha);


            return queryFactory;
        }

    }
}
