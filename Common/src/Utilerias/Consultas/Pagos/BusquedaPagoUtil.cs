/*
 * Adds filter conditions to SqlKata queries over payment receipts; each method takes the caller's
 * query and search parameters and returns the same query with conditions appended.
 * busquedaPanelPrincipal chooses equality filters by movement direction ("RECIBIDAS", "EMITIDAS"
 * or empty) plus an optional whole-day date range. busquedaQuick ORs one free-text term across
 * many columns, and busquedaSlow ANDs a condition for each filled field. Conditions from separate
 * calls stack on one query, so call order matters: busquedaQuick's ungrouped OR clauses attach to
 * earlier conditions with OR, and busquedaSlow can rewrite the caller's Movimiento.
 */
using Common.src.Entidades.Pago;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using SqlKata;
using System;
using System.Linq;

namespace Common.src.Utilerias.Consultas.Pagos
{
    public class BusquedaPagoUtil
    {

        public static Query busquedaPanelPrincipal(Query queryFactory, ComprobantePago pago, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {


            // Count() is the LINQ count over the string's characters, so a null Movimiento throws
            // ArgumentNullException here instead of reaching the empty branch.
            if (parametrosBusquedaSQL.Movimiento.Count() > 0)
            {
                if (parametrosBusquedaSQL.Movimiento == "RECIBIDAS")
                {
                    // Without a receptor RFC only the movement filter applies; with one, the
                    // movement filter and an exact RFCReceptor match are ANDed.
                    if (parametrosBusquedaSQL.RFCReceptorRazonSocial == null || parametrosBusquedaSQL.RFCReceptorRazonSocial == "")
                    {
                        queryFactory.Where(AliasTabla.convertAliasPago(BuscarUtil.Movimiento), Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                    }
                    else
                    {
                        if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                        {
                            queryFactory.Where(AliasTabla.convertAliasPago("RFCReceptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                        else
                        {
                            queryFactory.Where(AliasTabla.convertAliasPago(BuscarUtil.Movimiento), Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));

                            queryFactory.Where(AliasTabla.convertAliasPago("RFCReceptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                    }


                    // FechaDesde is cut to midnight and FechaHasta is pushed to 23:59:59 of its
                    // day, so a FechaHasta at 15:30 still includes that whole day.
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        queryFactory.WhereBetween(AliasTabla.convertAliasPago(BuscarUtil.Fecha), parametrosBusquedaSQL.FechaDesde.Date
                      .AddHours(0).AddMinutes(0).AddSeconds(0),
                      parametrosBusquedaSQL.FechaHasta.Date.AddHours(23)
                          .AddMinutes(59)
                          .AddSeconds(59));
                    }

                }
                else
                {
                    // Any value other than "EMITIDAS" adds no movement or RFC filter here, which
                    // leaves only the date range below.
                    if (parametrosBusquedaSQL.Movimiento == "EMITIDAS")
                    {
                        // Mirrors the receptor case: an empty emitter RFC gives only the movement
                        // filter, and otherwise movement and RFCEmisor equality are ANDed.
                        if (parametrosBusquedaSQL.RFCEmisorRazonSocial == null || parametrosBusquedaSQL.RFCEmisorRazonSocial == "")
                        {
                            queryFactory.Where(AliasTabla.convertAliasPago(BuscarUtil.Movimiento), Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                        }
                        else
                        {
                            if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                            {
                                queryFactory.Where(AliasTabla.convertAliasPago("RFCEmisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }
                            else
                            {
                                queryFactory.Where(AliasTabla.convertAliasPago(BuscarUtil.Movimiento), Common.Enum.ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));

                                queryFactory.Where(AliasTabla.convertAliasPago("RFCEmisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }


                            queryFactory.Where(AliasTabla.convertAliasPago("RFCEmisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial);
                        }
                    }


                    if (parametrosBusquedaSQL.isFecha == true)
                    {
                        queryFactory.WhereBetween(AliasTabla.convertAliasPago(BuscarUtil.Fecha), parametrosBusquedaSQL.FechaDesde.Date
                       .AddHours(0).AddMinutes(0).AddSeconds(0),
                           parametrosBusquedaSQL.FechaHasta.Date.AddHours(23)
                               .AddMinutes(59)
                               .AddSeconds(59));
                    }

                }

            }
            else
            if (parametrosBusquedaSQL.Movimiento == "")
            {
                // Both RFC fields are counted with LINQ, so either being null throws
                // ArgumentNullException; with both empty, only the date range can apply.
                if (parametrosBusquedaSQL.RFCEmisorRazonSocial.Count() > 0 || parametrosBusquedaSQL.RFCReceptorRazonSocial.Count() > 0)
                {
                    if (parametrosBusquedaSQL.isFecha == true)
                    {
                        queryFactory.WhereBetween(AliasTabla.convertAliasPago(BuscarUtil.Fecha), parametrosBusquedaSQL.FechaDesde.Date
                       .AddHours(0).AddMinutes(0).AddSeconds(0),
                           parametrosBusquedaSQL.FechaHasta.Date.AddHours(23)
                               .AddMinutes(59)
                               .AddSeconds(59));
                    }

                    // The lambda wraps the two RFC tests in parentheses, so their OR cannot bypass
                    // the date range ANDed before it; a row matches if either party's RFC equals
                    // its parameter.
                    queryFactory.Where(x => x.Where(AliasTabla.convertAliasPago("RFCEmisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial).OrWhere(AliasTabla.convertAliasPago("RFCReceptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial));
                }
                else
                {
                    if (parametrosBusquedaSQL.isFecha == true)
                    {
                        queryFactory.WhereBetween(AliasTabla.convertAliasPago(BuscarUtil.Fecha), parametrosBusquedaSQL.FechaDesde.Date
                       .AddHours(0).AddMinutes(0).AddSeconds(0),
                           parametrosBusquedaSQL.FechaHasta.Date.AddHours(23)
                               .AddMinutes(59)
                               .AddSeconds(59));
                    }
                }
            }

            return queryFactory;
        }



        /// <summary>
        /// A null, empty or whitespace BusquedaAvanzada leaves the query untouched.
        /// </summary>
        public static Query busquedaQuick(Query queryFactory, ComprobantePago cfdiTodos, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {

            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
            {
                // Every term but the first is wrapped as %term%, so "ABC" matches "XABCY" in any
                // listed column, while the first test, on ColumnasPago.UUID[1], uses the raw term
                // as its pattern. The clauses are ORed at the top level with no group, so on a
                // query that already has conditions they attach with OR instead of narrowing it.
                queryFactory.OrWhereLike(ColumnasPago.UUID[1], parametrosBusquedaSQL.BusquedaAvanzada).OrWhereLike("RFCEmisor", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.RazonSocialEmisor, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike("RFCReceptor", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.RazonSocialReceptor, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.TipoComprobante, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.Serie, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.Folio, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.MetodoPago, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.Status, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.Movimiento, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.Total, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.Fecha, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%")
                   .OrWhereLike(BuscarUtil.OrigenProcedencia, "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");

            }

            return queryFactory;
        }

        /// <summary>
        /// Each filled field adds its own condition and all of them are ANDed; WhereStarts matches
        /// values that begin with the text, so Folio "12" matches "123".
        /// </summary>
        public static Query busquedaSlow(Query queryFactory, ComprobantePago cfdiTodos, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {

            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.UUID))
            {
                queryFactory.WhereStarts(ColumnasPago.UUID[1], parametrosBusquedaSQL.UUID);
            }
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.Folio))
            {
                queryFactory.WhereStarts(ColumnasPago.Folio[1], parametrosBusquedaSQL.Folio);
            }
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.Serie))
            {
                queryFactory.WhereStarts(ColumnasPago.Serie[1], parametrosBusquedaSQL.Serie);
            }
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.TipoListado))
            {
                queryFactory.WhereStarts(BuscarUtil.OrigenProcedencia, parametrosBusquedaSQL.TipoListado);
            }
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.Tipo))
            {
                queryFactory.WhereStarts(ColumnasPago.TipoComprobante[1], parametrosBusquedaSQL.Tipo);
            }
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.TipoComprobantePago))
            {
                queryFactory.WhereStarts(BuscarUtil.TipoComprobantePago, parametrosBusquedaSQL.TipoComprobantePago);
            }
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.Status))
            {
                queryFactory.WhereStarts(ColumnasPago.Status[1], parametrosBusquedaSQL.Status);
            }
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.Movimiento))
            {
                parametrosBusquedaSQL.Movimiento = parametrosBusquedaSQL.Movimiento == "TODOS" ? "" : parametrosBusquedaSQL.Movimiento;
                queryFactory.WhereStarts(ColumnasPago.Movimiento[1], parametrosBusquedaSQL.Movimiento);
            }

            // RFC and business name are grouped so their OR stays inside parentheses. The RFC side
            // uses the raw text as its LIKE pattern and matches the whole RFC unless wildcards are
            // typed, while the name side matches anywhere.
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmisorRazonSocial))
            {
                queryFactory.Where(x => x.WhereLike(ColumnasPago.RFCEmisor[1], parametrosBusquedaSQL.RFCEmisorRazonSocial ?? "").OrWhereLike(BuscarUtil.RazonSocialEmisor, "%" + parametrosBusquedaSQL.RFCEmisorRazonSocial + "%"));
            }

            // Applies the same grouped test to the receptor, ANDed with the emitter group when
            // both are given.
            if (!String.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCReceptorRazonSocial))
            {
                queryFactory.Where(x => x.WhereLike(ColumnasPago.RFCReceptor[1], parametrosBusquedaSQL.RFCReceptorRazonSocial ?? "").OrWhereLike(BuscarUtil.RazonSocialReceptor, "%" + parametrosBusquedaSQL.RFCReceptorRazonSocial + "%"));
            }

            // Applies the same whole-day range as the panel search, on the unaliased
            // ColumnasPago.Fecha[1] column.
            if (parametrosBusquedaSQL.isFecha == true)
            {
                queryFactory.WhereBetween(ColumnasPago.Fecha[1], parametrosBusquedaSQL.FechaDesde.Date
               .AddHours(0).AddMinutes(0).AddSeconds(0),
                   parametrosBusquedaSQL.FechaHasta.Date.AddHours(23)
                       .AddMinutes(59)
                       .AddSeconds(59));
            }



            return queryFactory;
        }


    }
}
