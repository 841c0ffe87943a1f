/*
 * Adds ORDER BY clauses to a SqlKata query over withholding records. orderColumnas maps a
 * TipoOrderByListados value to one column name and passes it, with the direction text, to
 * selectASCOrDesc, which picks ascending, descending or no ordering. orderFechaDESC applies a
 * fixed newest-first sort. Both mutate and return the query they receive, so calling them in
 * sequence appends further sort keys after earlier ones instead of replacing them.
 */
using Common.src.Enum;
using SqlKata;
using System;

namespace Common.src.Utilerias.Consultas.Retencion.Ordenar
{
    /// <summary>
    /// Ordering of the withholding listing (table Retencion), as in the local listing, on the
    /// Retencion columns.
    /// </summary>
    public class OrdenarRetencionUtil
    {
        /// <summary>
        /// Adds one ORDER BY clause for the chosen column; a column the table does not have
        /// throws, as in the local listing.
        /// </summary>
        public static Query orderColumnas(Query queryFactory, Common.src.Entidades.Retencion retencion, TipoOrderByListados tipoOrderByListados, string orderBy)
        {
            // Each case pairs an enum value with its column, and the two names can differ:
            // TIPO_COMPROBANTE sorts Tipo, STATUS sorts Estatus and TT_IMP_RETENIDOS sorts
            // MontoTotalRetenido. A newly sortable column needs its own case here, or it reaches
            // default.
            switch (tipoOrderByListados)
            {
                case TipoOrderByListados.VERSION:
                    queryFactory = selectASCOrDesc(queryFactory, "Version", orderBy);
                    break;
                case TipoOrderByListados.RFC_EMISOR:
                    queryFactory = selectASCOrDesc(queryFactory, "RFC_Emisor", orderBy);
                    break;
                case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                    queryFactory = selectASCOrDesc(queryFactory, "RazonSocialEmisor", orderBy);
                    break;
                case TipoOrderByListados.RFC_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, "RFC_Receptor", orderBy);
                    break;
                case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, "RazonSocialReceptor", orderBy);
                    break;
                case TipoOrderByListados.FECHA_EMISION:
                    queryFactory = selectASCOrDesc(queryFactory, "FechaEmision", orderBy);
                    break;
                case TipoOrderByListados.TIPO_COMPROBANTE:
                    queryFactory = selectASCOrDesc(queryFactory, "Tipo", orderBy);
                    break;
                case TipoOrderByListados.SERIE:
                    queryFactory = selectASCOrDesc(queryFactory, "Serie", orderBy);
                    break;
                case TipoOrderByListados.FOLIO:
                    queryFactory = selectASCOrDesc(queryFactory, "Folio", orderBy);
                    break;
                case TipoOrderByListados.UUID:
                    queryFactory = selectASCOrDesc(queryFactory, "UUID", orderBy);
                    break;
                case TipoOrderByListados.STATUS:
                    queryFactory = selectASCOrDesc(queryFactory, "Estatus", orderBy);
                    break;
                case TipoOrderByListados.PACCERTIFICADOR:
                    queryFactory = selectASCOrDesc(queryFactory, "PacCertificador", orderBy);
                    break;
                case TipoOrderByListados.FECHA_CANCELACION:
                    queryFactory = selectASCOrDesc(queryFactory, "FechaCancelacion", orderBy);
                    break;
                case TipoOrderByListados.SUBTOTAL:
                    queryFactory = selectASCOrDesc(queryFactory, "Subtotal", orderBy);
                    break;
                case TipoOrderByListados.TT_IMP_RETENIDOS:
                    queryFactory = selectASCOrDesc(queryFactory, "MontoTotalRetenido", orderBy);
                    break;
                case TipoOrderByListados.TT_IMP_TRASLADADOS:
                    queryFactory = selectASCOrDesc(queryFactory, "TotalTrasladado", orderBy);
                    break;
                case TipoOrderByListados.DESCUENTOS:
                    queryFactory = selectASCOrDesc(queryFactory, "Descuento", orderBy);
                    break;
                case TipoOrderByListados.TOTAL:
                    queryFactory = selectASCOrDesc(queryFactory, "Total", orderBy);
                    break;
                case TipoOrderByListados.LUGAR_EXPEDICION:
                    queryFactory = selectASCOrDesc(queryFactory, "LugarExpedicion", orderBy);
                    break;
                case TipoOrderByListados.FECHA_PROCESADO:
                    queryFactory = selectASCOrDesc(queryFactory, "FechaProcesado", orderBy);
                    break;
                case TipoOrderByListados.MOVIMIENTO:
                    queryFactory = selectASCOrDesc(queryFactory, "Movimiento", orderBy);
                    break;
                default:
                    // Any enum value without a case lands here, so no query is returned for it.
                    throw new Exception("Tipo de ordenamiento no permitida");
            }
            return queryFactory;
        }

        /// <summary>
        /// Newest issue date first, as the local listing does.
        /// </summary>
        public static Query orderFechaDESC(Query queryFactory, Common.src.Entidades.Retencion retencion)
        {
            // Appends to any ordering already on the query, so calling it after orderColumnas
            // makes FechaEmision a tie-breaker for rows equal on the chosen column.
            queryFactory.OrderByDesc("FechaEmision");
            return queryFactory;
        }

        /// <summary>
        /// Reads the direction loosely. A null orderBy adds no clause and leaves the query as it
        /// is. Otherwise the text is trimmed and upper-cased, so " asc " and "Asc" sort ascending,
        /// while "DESC", "" or any other text sorts descending.
        /// </summary>
        private static Query selectASCOrDesc(Query queryFactory, string dato, string orderBy)
        {
            if (orderBy != null)
            {
                if (orderBy.ToUpper().Trim() == "ASC")
                {
                    queryFactory.OrderBy(dato);
                }
                else
                {
                    queryFactory.OrderByDesc(dato);
                }
            }
            return queryFactory;
        }
    }
}
