/*
 * Reads and writes rows of the cfdi_local table through SqlKata, over a database connection
 * supplied by the caller. Each method builds its own SQL Server compiler and QueryFactory on that
 * shared connection, so no query state carries over between calls. The insert copies each listed
 * CFDI_LOCAL property into a column of the same name, and the reads map rows back into CFDI_LOCAL
 * objects. The paged listing builds its query in a fixed order: search filter, then sort, then
 * limit, and only then runs it asynchronously. Database exceptions reach the caller unchanged.
 */
using AccesoDatos.src.Contratos;
using Common.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Consultas.Local.Busqueda;
using Common.src.Utilerias.Consultas.Local.Limite;
using Common.src.Utilerias.Consultas.Local.Ordernar;
using SqlKata;
using SqlKata.Compilers;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Listados
{
    public partial class CFDILocalRepository2
    {
        /// <summary>
        /// Shared by every query this class builds; the caller owns it.
        /// </summary>
        private IDbConnection _Connection;
        private TypeDB _typeDB;

        /// <summary>
        /// The typeDB parameter defaults to SqlServer when the caller gives none.
        /// </summary>
        public CFDILocalRepository2(IDbConnection Connection, TypeDB typeDB = TypeDB.SqlServer)
        {
            // Rejecting null here lets every method use _Connection without further checks.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _typeDB = typeDB;
        }

        /// <summary>
        /// Returns the affected-row count from SqlKata's Insert, normally 1 for one row. The
        /// property names of the anonymous object become the column names, so renaming one changes
        /// the target column.
        /// </summary>
        public int @add(CFDI_LOCAL value)
        {
            try
            {
                int resultado = 0;

                // No pagination option is set because an insert does no paging.
                SqlKata.Compilers.SqlServerCompiler sqlServerCompiler = new SqlKata.Compilers.SqlServerCompiler();
                var dbMy = new QueryFactory(_Connection, sqlServerCompiler);

                resultado = dbMy.Query("cfdi_local")
                                       .Insert(new
                                       {
                                           UUID = value.UUID,
                                           Version = value.Version,
                                           RFC_Emisor = value.RFC_Emisor,
                                           RazonSocialEmisor = value.RazonSocialEmisor,
                                           RFC_Receptor = value.RFC_Receptor,
                                           RazonSocialReceptor = value.RazonSocialReceptor,
                                           Fecha = value.Fecha,
                                           TipoComprobante = value.TipoComprobante,
                                           Serie = value.Serie,
                                           Folio = value.Folio,
                                           Movimiento = value.Movimiento,
                                           Status = value.Status,
                                           MetodoPago = value.MetodoPago,
                                           FormaPago = value.FormaPago,
                                           CondicionesPago = value.CondicionesPago,
                                           Descripcion = value.Descripcion,
                                           Moneda = value.Moneda,
                                           TipoCambio = value.TipoCambio,
                                           LugarExpedicion = value.LugarExpedicion,
                                           SubTotal = value.SubTotal,
                                           Descuento = value.Descuento,
                                           Total = value.Total,
                                           TotalRetenidoIVA = value.TotalRetenidoIVA,
                                           TotalRetenidoIEPS = value.TotalRetenidoIEPS,
                                           TotalRetenidoISR = value.TotalRetenidoISR,
                                           TotalRetenidos = value.TotalRetenidos,
                                           TotalTrasladadoIVA = value.TotalTrasladadoIVA,
                                           TotalTrasladadoIEPS = value.TotalTrasladadoIEPS,
                                           TotalTrasladado = value.TotalTrasladado,
                                           TipoValidez = value.TipoValidez,
                                           IndexImagen = value.IndexImagen,
                                           DescripcionValidez = value.DescripcionValidez,
                                           IsCFDI_Relacionado = value.IsCFDI_Relacionado,
                                           NumeroCFDI_Relacionados = value.NumeroCFDI_Relacionados,
                                           IsPagos = value.IsPagos,
                                           NumeroPagoRelacionado = value.NumeroPagoRelacionado,
                                           NumeroDocumentoRelacionado = value.NumeroDocumentoRelacionado,
                                           PathFull = value.PathFull,
                                           IsBlackList = value.IsBlackList,
                                           FechaProcesado = value.FechaProcesado
                                       });

                return resultado;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads every row of cfdi_local with no filter, order or limit, so the result grows with
        /// the table.
        /// </summary>
        public IEnumerable<CFDI_LOCAL> findAll()
        {

            try
            {
                // UseLegacyPagination makes SqlKata page with ROW_NUMBER() instead of
                // OFFSET/FETCH, which older SQL Server versions lack.
                SqlKata.Compilers.SqlServerCompiler sqlServerCompiler = new SqlKata.Compilers.SqlServerCompiler()
                { UseLegacyPagination = true };
                QueryFactory dbMy = new QueryFactory(_Connection, sqlServerCompiler);
                var x = dbMy.Query("cfdi_local");
                var instance = x.Get<CFDI_LOCAL>();

                return instance;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The orderBy direction is used only when IsOrdernar is true; otherwise the
        /// date-descending order applies whatever orderBy holds.
        /// </summary>
        public async Task<IEnumerable<CFDI_LOCAL>> findAllParametros(ParametrosBusquedaSQL parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC")
        {
            try
            {
                SqlKata.Compilers.SqlServerCompiler sqlServerCompiler = new SqlKata.Compilers.SqlServerCompiler()
                { UseLegacyPagination = true };
                QueryFactory db = new QueryFactory(_Connection, sqlServerCompiler);
                SqlKata.Query result = db.Query("cfdi_local");

                //Busqueda avanzada
                if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                {
                    // Non-blank advanced-search text takes priority, even when
                    // isBusquedaAvanzadaListado is also set. Text of only spaces counts as blank
                    // and falls through to the flag check.
                    result = BusquedaLocalUtil.busquedaSlow(result, new CFDI_LOCAL(), parametrosBusquedaSQL);
                }
                else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                {
                    // Reached only when there is no advanced text and the listing flag is set.
                    result = BusquedaLocalUtil.busquedaPanelPrincipal(result, new CFDI_LOCAL(), parametrosBusquedaSQL);
                }
                else
                {
                    // Quick search is the default when neither an advanced text nor the listing
                    // flag is given.
                    result = BusquedaLocalUtil.busquedaQuick(result, new CFDI_LOCAL(), parametrosBusquedaSQL);
                }


                //Ordenar por columna
                if (parametrosBusquedaSQL.IsOrdernar)
                {
                    // TipoOrderByListados picks the column and orderBy gives the direction, e.g.
                    // "ASC" unless the caller passes another value.
                    result = OrdenarLocalUtil.orderColumnas(result, new CFDI_LOCAL(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);
                }
                else
                {
                    // Without a requested column, rows are sorted newest issue date first, so
                    // paging stays stable between calls.
                    result = OrdenarLocalUtil.orderFechaDESC(result, new CFDI_LOCAL());
                }

                //Limite
                result = LimiteLocalUtil.limite(result, skip, take);

                // The query runs only here, after paging is added last. Because of that order,
                // skip and take count rows of the filtered and sorted set, not of the raw table.
                var collection = await result.GetAsync<CFDI_LOCAL>();

                return collection;
            }
            catch (Exception e)
            {
                throw;
            }

        }
    }
}
