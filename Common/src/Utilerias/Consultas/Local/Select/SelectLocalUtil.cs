/*
 * Builds the column lists for queries over the local table. Each method appends columns, each
 * passed through AliasTabla.convertAliasLocal, to the SqlKata query it is given and returns that
 * same query, so the caller can go on adding filters and paging. The listing method adds 33
 * columns plus an optional validity description that depends on configuration. The bulk-export
 * method adds a fixed 16-column subset of those columns.
 */
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using SqlKata;

namespace Common.src.Utilerias.Consultas.Local.Select
{
    public class SelectLocalUtil
    {
        /// <summary>
        /// SqlKata Select calls accumulate, so the order of this chain is the column order of the
        /// generated SELECT, and any column a caller adds later comes after these.
        /// </summary>
        public static Query selectColumnasListado(Query queryFactory, CFDI_LOCAL cfdiLocal, Configuracion configuracion)
        {

            // RFC_Emisor and RFC_Receptor are passed as literal names rather than BuscarUtil
            // constants, so renaming either column means editing these strings here and in the
            // export method.
            queryFactory.Select(AliasTabla.convertAliasLocal(BuscarUtil.UUID)).Select(AliasTabla.convertAliasLocal(BuscarUtil.Version))
                       .Select(AliasTabla.convertAliasLocal("RFC_Emisor"))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.RazonSocialEmisor))
                       .Select(AliasTabla.convertAliasLocal("RFC_Receptor"))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.RazonSocialReceptor))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Fecha))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.TipoComprobante))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Serie))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Folio))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Status))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.MetodoPago))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.FormaPago))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.CondicionesPago))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Moneda))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.TipoCambio))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.SubTotal))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Descuento))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Total))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.TotalRetenidos))
                                   .Select(AliasTabla.convertAliasLocal(BuscarUtil.TotalTrasladado))

                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.TipoValidez))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.IndexImagen))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.IsCFDI_Relacionado))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.NumeroCFDI_Relacionados))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.IsPagos))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.NumeroPagoRelacionado))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.NumeroDocumentoRelacionado))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.IsBlackList))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.PathFull))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.FechaProcesado))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.UsoCFDI))
                       .Select(AliasTabla.convertAliasLocal(BuscarUtil.Movimiento));
            // This is an exact, case-sensitive string match: only the text "false" adds
            // DescripcionValidez, while "False", "true" or null leave the column out.
            if (configuracion.Settings.Local.IsBloquearDescripcionValidez == "false")
            {
                // SqlKata's Select returns the query it was called on, so the reassignment keeps
                // the same object and the column lands last, after Movimiento.
                queryFactory = queryFactory.Select(AliasTabla.convertAliasLocal(BuscarUtil.DescripcionValidez));
            }

            return queryFactory;
        }


        /// <summary>
        /// Uses a narrower projection with no amounts, payment terms, relation counters or validity
        /// columns, and it reads no configuration, so its output shape never varies.
        /// </summary>
        public static Query selectColumnasListadoExportacionMasiva(Query queryFactory, CFDI_LOCAL cfdiLocal)
        {

            queryFactory.Select(AliasTabla.convertAliasLocal(BuscarUtil.UUID)).Select(AliasTabla.convertAliasLocal(BuscarUtil.Version))
                .Select(AliasTabla.convertAliasLocal("RFC_Emisor"))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.RazonSocialEmisor))
                .Select(AliasTabla.convertAliasLocal("RFC_Receptor"))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.RazonSocialReceptor))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.Fecha))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.TipoComprobante))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.Serie))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.Folio))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.Status))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.Moneda))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.TipoCambio))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.PathFull))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.FechaProcesado))
                .Select(AliasTabla.convertAliasLocal(BuscarUtil.Movimiento));

            return queryFactory;
        }

    }
}
