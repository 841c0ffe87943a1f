/*
 * Turns a listing sort choice into an ORDER BY on a SqlKata query over cfdi_todos. orderColumnas
 * maps each TipoOrderByListados value to one column and passes the column name through
 * AliasTabla.convertAliasTodos, the same conversion SelectTodosUtil applies to the columns it
 * selects. It then hands the result to selectASCOrDesc, which reads the direction text.
 * orderFechaDESC adds a fixed newest-first sort instead. Each method changes the query it receives
 * and returns that same instance, and a sort added here follows any sort already on the query.
 */
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using SqlKata;
using System;

namespace Common.src.Utilerias.Consultas.Todos.Ordernar
{
    /// <summary>
    /// Ordering of the combined listing (table cfdi_todos), as in the local listing.
    /// </summary>
    public class OrdenarTodosUtil
    {
        /// <summary>
        /// The query is changed in place and also returned, so a caller may use either reference.
        /// cfdiTodos is not read. A sort type with no case below fails rather than leaving the
        /// query unsorted.
        /// </summary>
        public static Query orderColumnas(Query queryFactory, CFDI_TODOS cfdiTodos, TipoOrderByListados tipoOrderByListados, string orderBy)
        {

            switch (tipoOrderByListados)
            {
                case TipoOrderByListados.VERSION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Version), orderBy);
                    break;
                case TipoOrderByListados.RFC_EMISOR:
                    // RFC_Emisor here and RFC_Receptor below are literal names rather than
                    // BuscarUtil constants, so they must match the cfdi_todos columns exactly.
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos("RFC_Emisor"), orderBy);
                    break;
                case TipoOrderByListados.RAZON_SOCIAL_EMISOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.RazonSocialEmisor), orderBy);
                    break;
                case TipoOrderByListados.RFC_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos("RFC_Receptor"), orderBy);
                    break;
                case TipoOrderByListados.RAZON_SOCIAL_RECEPTOR:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.RazonSocialReceptor), orderBy);
                    break;
                case TipoOrderByListados.FECHA_EMISION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Fecha), orderBy);
                    break;
                case TipoOrderByListados.TIPO_COMPROBANTE:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.TipoComprobante), orderBy);
                    break;
                case TipoOrderByListados.SERIE:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Serie), orderBy);
                    break;
                case TipoOrderByListados.FOLIO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Folio), orderBy);
                    break;
                case TipoOrderByListados.UUID:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.UUID), orderBy);
                    break;
                case TipoOrderByListados.METODO_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.MetodoPago), orderBy);
                    break;
                case TipoOrderByListados.FORMA_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.FormaPago), orderBy);
                    break;
                case TipoOrderByListados.CONDICION_PAGO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.CondicionesPago), orderBy);
                    break;
                case TipoOrderByListados.DESCRIPCION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Descripcion), orderBy);
                    break;
                case TipoOrderByListados.SUBTOTAL:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.SubTotal), orderBy);
                    break;
                case TipoOrderByListados.TT_IMP_RETENIDOS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.TotalRetenidos), orderBy);
                    break;
                case TipoOrderByListados.TT_IMP_TRASLADADOS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.TotalTrasladado), orderBy);
                    break;
                case TipoOrderByListados.DESCUENTOS:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Descuento), orderBy);
                    break;
                case TipoOrderByListados.TOTAL:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Total), orderBy);
                    break;
                case TipoOrderByListados.LUGAR_EXPEDICION:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.LugarExpedicion), orderBy);
                    break;
                case TipoOrderByListados.FECHA_PROCESADO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.FechaProcesado), orderBy);
                    break;
                case TipoOrderByListados.MOVIMIENTO:
                    queryFactory = selectASCOrDesc(queryFactory, AliasTabla.convertAliasTodos(BuscarUtil.Movimiento), orderBy);
                    break;
                // Making a new column sortable needs its own case above; without one, that choice
                // reaches this throw.
                default:
                    throw new Exception("Tipo de ordenamiento no permitida");
            }


            return queryFactory;
        }

        /// <summary>
        /// Sorts by the issue date column Fecha, newest first.
        /// </summary>
        public static Query orderFechaDESC(Query queryFactory, CFDI_TODOS cfdiTodos)
        {

            // Unlike orderColumnas, this always adds the sort and takes no direction text;
            // cfdiTodos is not read.
            queryFactory.OrderByDesc(AliasTabla.convertAliasTodos(BuscarUtil.Fecha));


            return queryFactory;
        }

        /// <summary>
        /// Direction rule: a null orderBy adds no ORDER BY and returns the query unchanged. Text
        /// that reads "ASC" after trimming and upper-casing, such as " asc ", sorts ascending. Any
        /// other text, including "" or "DESC", sorts descending.
        /// </summary>
        private static Query selectASCOrDesc(Query queryFactory, string dato, string orderBy)
        {

            if (orderBy != null)
            {
                if (orderBy.ToUpper().Trim() == "ASC")
                {
                    // OrderByRaw writes dato into the SQL exactly as given, without the identifier
                    // quoting that OrderByDesc applies, so dato must already be a valid column
                    // expression.
                    queryFactory.OrderByRaw(dato + " ASC");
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
