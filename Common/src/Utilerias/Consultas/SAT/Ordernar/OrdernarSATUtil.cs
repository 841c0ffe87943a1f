/*
 * Turns a requested listing sort into an ORDER BY on a SqlKata query over SAT CFDI data.
 * orderColumnas picks one column name for each TipoOrderByListados value, resolves it through
 * AliasTabla.convertAliasSAT, and hands it to selectASCOrDesc, which reads the direction text and
 * adds the ordering. orderFechaDESC adds a fixed newest-first sort by date without reading any
 * direction text. Every method modifies the Query it receives and returns that same instance, so
 * calls can be chained. Any ordering added this way comes after orderings already on the query.
 */
using System;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using SqlKata;

namespace Common.src.Utilerias.Consultas.SAT.Ordernar
{
    public class OrdernarSATUtil
    {
        /// <summary>
        /// The enum value alone fixes the column, and orderBy only sets the direction; for example,
        /// RFC_EMISOR with "desc" resolves the alias for "RFC_Emisor" and ends in OrderByDesc on
        /// it.
        /// </summary>
        public static Query orderColumnas(Query queryFactory, CFDI_SAT cfdiSAT, TipoOrderByListados tipoOrderByListados, string orderBy)
        {
            // The cases differ only in the column name, so a new sort option needs its own case
            // here, because any unlisted value falls through to default.
            switch (tipoOrderByListados)
            {

                case TipoOrderByListados.VERSION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Version"), orderBy);
                    break;

                case TipoOrderByListados.RFC_EMISOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("RFC_Emisor"), orderBy);
                    break;

                case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("RazonSocialEmisor"), orderBy);
                    break;

                case TipoOrderByListados.RFC_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("RFC_Receptor"), orderBy);
                    break;

                case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("RazonSocialReceptor"), orderBy);
                    break;

                case TipoOrderByListados.FECHA_EMISION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Fecha"), orderBy);
                    break;

                case TipoOrderByListados.TIPO_COMPROBANTE:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("TipoComprobante"), orderBy);
                    break;
                case TipoOrderByListados.SERIE:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Serie"), orderBy);
                    break;

                case TipoOrderByListados.FOLIO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Folio"), orderBy);
                    break;

                case TipoOrderByListados.STATUS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Status"), orderBy);
                    break;

                case TipoOrderByListados.UUID:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("UUID"), orderBy);
                    break;

                case TipoOrderByListados.METODO_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("MetodoPago"), orderBy);
                    break;

                case TipoOrderByListados.FORMA_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("FormaPago"), orderBy);
                    break;

                case TipoOrderByListados.CONDICION_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("CondicionesPago"), orderBy);
                    break;

                case TipoOrderByListados.DESCRIPCION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Descripcion"), orderBy);
                    break;

                case TipoOrderByListados.SUBTOTAL:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("SubTotal"), orderBy);
                    break;

                case TipoOrderByListados.TT_IMP_RETENIDOS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("TotalRetenidos"), orderBy);
                    break;

                case TipoOrderByListados.TT_IMP_TRASLADADOS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("TotalTrasladado"), orderBy);
                    break;

                case TipoOrderByListados.DESCUENTOS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Descuento"), orderBy);
                    break;

                case TipoOrderByListados.TOTAL:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Total"), orderBy);
                    break;

                case TipoOrderByListados.MONEDA:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Moneda"), orderBy);
                    break;

                // TIPO_CAMBIO sorts by the "TipoCambio" column.
                case TipoOrderByListados.TIPO_CAMBIO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("TipoCambio"), orderBy);
                    break;

                case TipoOrderByListados.LUGAR_EXPEDICION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("LugarExpedicion"), orderBy);
                    break;

                case TipoOrderByListados.FECHA_PROCESADO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("FechaProcesado"), orderBy);
                    break;

                case TipoOrderByListados.MOVIMIENTO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("Movimiento"), orderBy);
                    break;

                case TipoOrderByListados.PACCERTIFICADOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("PacCertificador"), orderBy);
                    break;
                case TipoOrderByListados.FECHA_CANCELACION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasSAT("FechaCancelacion"), orderBy);
                    break;

                // An unmapped enum value throws before orderBy is looked at, so even a null
                // direction does not avoid the exception.
                default:
                    throw new Exception("Tipo de ordenamiento no permitida");
            }

            // This is the same Query instance that came in, now carrying the new ordering unless
            // orderBy was null.
            return queryFactory;
        }

        /// <summary>
        /// Sorts by "Fecha", newest first. cfdiSAT is not read.
        /// </summary>
        public static Query orderFechaDESC(Query queryFactory, CFDI_SAT cfdiSAT)
        {
            // The direction is fixed here, so no text is parsed, and the date alias goes through
            // SqlKata's ordinary OrderByDesc.
            queryFactory.OrderByDesc(AliasTabla.convertAliasSAT("Fecha"));
            return queryFactory;
        }

        /// <summary>
        /// Adds an ascending or descending sort on the already-resolved column expression dato,
        /// chosen from the orderBy text.
        /// </summary>
        private static Query selectASCOrDesc(Query queryFactory, string dato, string orderBy)
        {
            // A null orderBy adds no ordering at all, so this call leaves the query unsorted
            // rather than falling back to either direction.
            if (orderBy != null)
            {
                // The match ignores case and surrounding spaces, so " asc " becomes "ASC" and
                // sorts ascending.
                if (orderBy.ToUpper().Trim().Equals("ASC"))
                {
                    // Ascending goes through OrderByRaw, so dato is written into the SQL exactly
                    // as convertAliasSAT returned it, followed by ASC.
                    queryFactory.OrderByRaw($"{dato} ASC");
                }
                else
                {
                    // Any non-null text other than ASC sorts descending, including "DESC", an
                    // empty string or a misspelling.
                    queryFactory.OrderByDesc(dato);
                }
            }

            return queryFactory;
        }
    }
}
