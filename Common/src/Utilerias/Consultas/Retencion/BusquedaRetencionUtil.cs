using Common.Enum;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using SqlKata;
using System;
using System.Linq;

namespace Common.src.Utilerias.Consultas.Retencion
{
    /// <summary>
    /// Search filters of the withholding listing (table Retencion), the same as those of the local
    /// listing on the Retencion columns (FechaEmision, Estatus, Tipo). The columns go unqualified
    /// because the listing queries the table both with and without an alias.
    /// </summary>
    public class BusquedaRetencionUtil
    {
        /// <summary>
        /// Each text filter is skipped when its parameter is null, empty or whitespace, so an
        /// all-blank parameter set leaves the query unchanged apart from the date block, which
        /// depends only on isFecha. Text filters use WhereStarts, a prefix match: Folio "12"
        /// matches "12", "120" and "12A" but not "312".
        /// </summary>
        public static Query busquedaSlow(Query queryFactory, Common.src.Entidades.Retencion retencion, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.UUID))
            {
                queryFactory.WhereStarts("UUID", parametrosBusquedaSQL.UUID);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Folio))
            {
                queryFactory.WhereStarts("Folio", parametrosBusquedaSQL.Folio);
            }
            if(!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Serie))
            {
                queryFactory.WhereStarts("Serie", parametrosBusquedaSQL.Serie);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Tipo))
            {
                queryFactory.WhereStarts("Tipo", parametrosBusquedaSQL.Tipo);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Status))
            {
                queryFactory.WhereStarts("Estatus", parametrosBusquedaSQL.Status);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Movimiento))
            {
                parametrosBusquedaSQL.Movimiento = parametrosBusquedaSQL.Movimiento == "TODOS" ? "" : parametrosBusquedaSQL.Movimiento;
                queryFactory.WhereStarts("Movimiento", parametrosBusquedaSQL.Movimiento);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Version))
            {
                queryFactory.WhereStarts("Version", parametrosBusquedaSQL.Version);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmisorRazonSocial))
            {
                // The pair is grouped inside Where(x => ...) so the OR stays in parentheses and
                // the group joins the other filters with AND. The RFC side uses the input as a raw
                // LIKE pattern, which matches the whole value unless the user types wildcards. The
                // name side wraps the input in % for a contains match, so "ABC" hits RFC_Emisor
                // "ABC" or any RazonSocialEmisor containing "ABC".
                queryFactory.Where(x =>
                x.WhereLike("RFC_Emisor"??"", parametrosBusquedaSQL.RFCEmisorRazonSocial??"")
                .OrWhereLike("RazonSocialEmisor"??"", "%" + parametrosBusquedaSQL.RFCEmisorRazonSocial + "%")
                );
                
            }
            // Same grouped pattern as the issuer filter, applied to the receiver's RFC and name.
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCReceptorRazonSocial))
            {
                queryFactory.Where(x =>
                x.WhereLike("RFC_Receptor"?? "", parametrosBusquedaSQL.RFCReceptorRazonSocial??"")
                .OrWhereLike("RazonSocialReceptor"?? "", "%" + parametrosBusquedaSQL.RFCReceptorRazonSocial + "%")
                );
            }
            // isFechaCompleto chooses between an explicit day range and the month/year selectors.
            // With isFecha false, no date filter is added at all.
            if (parametrosBusquedaSQL.isFecha)
            {
                if (parametrosBusquedaSQL.isFechaCompleto)
                {
                    // Widens the range to whole days: FechaDesde is truncated to 00:00:00 and
                    // FechaHasta is set to 23:59:59 of its own day, so BETWEEN takes in records
                    // issued at any hour on either end day. A FechaHasta at 14:30 still admits a
                    // record issued at 20:00 that day.
                    queryFactory.WhereBetween("FechaEmision"??"", parametrosBusquedaSQL.FechaDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0), parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
                }
                else { 
                    if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                    {
                        queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes);
                    }
                    else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                    {
                        queryFactory.WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                    }
                    else if(parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                    {
                        // The chained calls add two AND conditions, so BusquedaMes "3" together
                        // with a chosen year keeps only records issued in month 3 of that year.
                        queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes)
                            .WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                    }
                }
            }
            return queryFactory;
        }

        /// <summary>
        /// Each LIKE wraps BusquedaAvanzada in % for a contains match against ten columns. The
        /// calls go straight on queryFactory rather than inside a Where group, so every clause is
        /// OR-ed at the query's top level, including with any condition already on the query. A row
        /// matches when any one of the columns contains the term.
        /// </summary>
        public static Query busquedaQuick(Query queryFactory, Common.src.Entidades.Retencion retencion, ParametrosBusquedaSQL parametrosBusquedaSQL) {

            // A blank or whitespace term adds nothing and returns the query as it came.
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
            {
                queryFactory.OrWhereLike("UUID", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike("Version", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike("RFC_Emisor", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%").OrWhereLike("RazonSocialEmisor", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike("RFC_Receptor", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%").OrWhereLike("RazonSocialReceptor", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike("Tipo", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike("Serie", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike("Folio", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike("Movimiento", "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
            }
            return queryFactory;
        }

        public static Query busquedaPanelPrincipal(Query queryFactory, Common.src.Entidades.Retencion retencion, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            if (!(parametrosBusquedaSQL.Movimiento.Count() > 0 && parametrosBusquedaSQL.Movimiento != "TODOS") || parametrosBusquedaSQL.Movimiento == "Todos")
            {
                // Holds for the same three values as the test above, so control always enters here
                // from it.
                if (!(parametrosBusquedaSQL.Movimiento != "" && parametrosBusquedaSQL.Movimiento != "TODOS") || parametrosBusquedaSQL.Movimiento == "Todos")
                {
                    // Taken when either RFC string has at least one character.
                    if (parametrosBusquedaSQL.RFCEmisorRazonSocial.Count() > 0 || parametrosBusquedaSQL.RFCReceptorRazonSocial.Count() > 0)
                    {
                        // Only the month/year selectors are read here; isFechaCompleto and the day
                        // range are not consulted on this route.
                        if (parametrosBusquedaSQL.isFecha)
                        {
                            if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                            {
                                queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes)
                                    .WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                            }
                        }

                        // Exact equality rather than LIKE, grouped so the OR stays inside
                        // parentheses. A blank side still takes part: emisor "X" with receptor ""
                        // yields RFC_Emisor = 'X' OR RFC_Receptor = ''.
                        queryFactory.Where(x =>
                        x.Where("RFC_Emisor", parametrosBusquedaSQL.RFCEmisorRazonSocial)
                        .OrWhere("RFC_Receptor", parametrosBusquedaSQL.RFCReceptorRazonSocial)
                        );
                    }
                    else
                    {
                        if (parametrosBusquedaSQL.isFecha)
                        {
                            if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                            {
                                queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes)
                                    .WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                            }
                        }
                    }
                }
            }
            else
            {
                if (parametrosBusquedaSQL.Movimiento == "RECIBIDAS")
                {
                    // Without a receiver RFC only the movement is filtered, and its value passes
                    // through ParseMovimiento.parseSATMovimientoStringToSql before the comparison.
                    if (parametrosBusquedaSQL.RFCReceptorRazonSocial == null || parametrosBusquedaSQL.RFCReceptorRazonSocial == "")
                    {
                        queryFactory.Where("Movimiento", ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                    }
                    else
                    {
                        // Movimiento is RECIBIDAS at this point, so the second branch runs and
                        // both Movimiento and RFC_Receptor are matched exactly.
                        if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                        {
                            queryFactory.Where("RFC_Receptor", parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                        else
                        {
                            queryFactory.Where("Movimiento", ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                            queryFactory.Where("RFC_Receptor", parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                    }
                    // Month/year only; the day range is not applied on the RECIBIDAS route.
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                        {
                            queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                        {
                            queryFactory.WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                        {
                            queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes)
                                .WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                        }
                    }
                }
                else
                {
                    // Values other than RECIBIDAS and EMITIDAS add no movement or RFC filter and
                    // fall through to the date block below.
                    if (parametrosBusquedaSQL.Movimiento == "EMITIDAS")
                    {
                        if (parametrosBusquedaSQL.RFCEmisorRazonSocial == null || parametrosBusquedaSQL.RFCEmisorRazonSocial == "")
                        {
                            queryFactory.Where("Movimiento", ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                        }
                        else
                        {
                            // Movimiento is EMITIDAS here, so both the converted movement and
                            // RFC_Emisor are matched.
                            if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                            {
                                queryFactory.Where("RFC_Emisor", parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }
                            else
                            {
                                queryFactory.Where("Movimiento", ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                                queryFactory.Where("RFC_Emisor", parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }
                        }

                    }
                    // Runs for EMITIDAS and for any other movement value. Unlike the RECIBIDAS
                    // route, it honours isFechaCompleto, using the same whole-day range as
                    // busquedaSlow.
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        if (parametrosBusquedaSQL.isFechaCompleto)
                        {
                            queryFactory.WhereBetween("FechaEmision", parametrosBusquedaSQL.FechaDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0), parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
                        }
                        else
                        {
                            if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                            {
                                queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("month", "FechaEmision", parametrosBusquedaSQL.BusquedaMes)
                                    .WhereDatePart("year", "FechaEmision", parametrosBusquedaSQL.BusquedaAnio);
                            }
                        }
                    }
                }

            }

            // Returns the same instance it received, now carrying the added clauses.
            return queryFactory;
        }
    }
}
