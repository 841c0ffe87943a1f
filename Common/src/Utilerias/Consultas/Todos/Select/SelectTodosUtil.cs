/*
 * Builds the SELECT list of the combined cfdi_todos listing on a SqlKata query. Every column name
 * goes through AliasTabla.convertAliasTodos, the same conversion OrdenarTodosUtil uses for sort
 * columns, so a column shown and a column sorted on are written the same way. Only the validity
 * description depends on the configuration, and it is appended last when allowed. The query passed
 * in is changed and returned.
 */
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using SqlKata;

namespace Common.src.Utilerias.Consultas.Todos.Select
{
    public class SelectTodosUtil
    {
        /// <summary>
        /// Selects the listing columns from the combined table cfdi_todos: those of the local
        /// listing, with the SAT and local paths and the origin in place of PathFull and the
        /// currency columns, which cfdi_todos does not have.
        /// </summary>
        public static Query selectColumnasListado(Query queryFactory, CFDI_TODOS cfdiTodos, Configuracion configuracion)
        {
            // SqlKata appends each Select to the column list, so the result set keeps this order.
            // cfdiTodos is not read. RFC_Emisor, RFC_Receptor, PathSat, PathLocal and TipoDato are
            // literal names and must match the table's columns exactly.
            queryFactory.Select(AliasTabla.convertAliasTodos(BuscarUtil.UUID)).Select(AliasTabla.convertAliasTodos(BuscarUtil.Version))
                       .Select(AliasTabla.convertAliasTodos("RFC_Emisor"))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.RazonSocialEmisor))
                       .Select(AliasTabla.convertAliasTodos("RFC_Receptor"))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.RazonSocialReceptor))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.Fecha))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.TipoComprobante))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.Serie))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.Folio))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.Status))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.MetodoPago))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.FormaPago))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.CondicionesPago))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.SubTotal))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.Descuento))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.Total))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.TotalRetenidos))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.TotalTrasladado))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.TipoValidez))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.IndexImagen))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.IsCFDI_Relacionado))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.NumeroCFDI_Relacionados))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.IsPagos))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.NumeroPagoRelacionado))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.NumeroDocumentoRelacionado))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.IsBlackList))
                       .Select(AliasTabla.convertAliasTodos("PathSat"))
                       .Select(AliasTabla.convertAliasTodos("PathLocal"))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.OrigenProcedencia))
                       .Select(AliasTabla.convertAliasTodos("TipoDato"))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.FechaProcesado))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.UsoCFDI))
                       .Select(AliasTabla.convertAliasTodos(BuscarUtil.Movimiento));
            // As in the local listing, the validity description is added only when the setting is
            // the exact text "false".
            if (configuracion.Settings.Local.IsBloquearDescripcionValidez == "false")
            {
                // Because it is appended after Movimiento, this is the last column when present. A
                // null setting also leaves it out, since the comparison with "false" then fails.
                queryFactory = queryFactory.Select(AliasTabla.convertAliasTodos(BuscarUtil.DescripcionValidez));
            }

            return queryFactory;
        }
    }
}
