using Common.src.Utilerias.Consultas.BusquedaAlias;
using Common.Enum;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using SqlKata;
using System;
using System.Linq;

namespace Common.src.Utilerias.Consultas.Local.Busqueda
{
    /// <summary>
    /// Search filters of the combined listing (table cfdi_todos), the same as those of the local
    /// listing; cfdi_todos has no currency columns, so the quick search leaves them out.
    /// </summary>
    public class BusquedaTodosUtil
    {
        /// <summary>
        /// Blank, null or whitespace-only fields add nothing, so with every field empty and isFecha
        /// false the query comes back with no new condition. WhereStarts is a prefix match: a UUID
        /// filter of "A1B2" keeps every UUID that begins with A1B2.
        /// </summary>
        public static Query busquedaSlow(Query queryFactory, CFDI_TODOS cfdiTodos, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.UUID))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("UUID"), parametrosBusquedaSQL.UUID);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Folio))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("Folio"), parametrosBusquedaSQL.Folio);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.UsoCFDI))
            {
                parametrosBusquedaSQL.UsoCFDI = parametrosBusquedaSQL.UsoCFDI == "TODOS" ? "" : parametrosBusquedaSQL.UsoCFDI;
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("UsoCFDI"), parametrosBusquedaSQL.UsoCFDI);
            }
            if(!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Serie))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("Serie"), parametrosBusquedaSQL.Serie);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Tipo))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("TipoComprobante"), parametrosBusquedaSQL.Tipo);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Status))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("Status"), parametrosBusquedaSQL.Status);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Movimiento))
            {
                parametrosBusquedaSQL.Movimiento = parametrosBusquedaSQL.Movimiento == "TODOS" ? "" : parametrosBusquedaSQL.Movimiento;
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("Movimiento"), parametrosBusquedaSQL.Movimiento);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Version))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasTodos("Version"), parametrosBusquedaSQL.Version);
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmisorRazonSocial))
            {
                // The RFC side is a LIKE with the text as typed and no wildcards, so it matches
                // the whole RFC only, while the name side matches anywhere. For example, "ABC"
                // finds the name "XABCY" but only the RFC "ABC". The inner Where groups the two,
                // so the OR stays inside its parentheses and the group is ANDed with the other
                // filters.
                queryFactory.Where(x =>
                x.WhereLike(AliasTabla.convertAliasTodos("RFC_Emisor")??"", parametrosBusquedaSQL.RFCEmisorRazonSocial??"")
                .OrWhereLike(AliasTabla.convertAliasTodos("RazonSocialEmisor")??"", "%" + parametrosBusquedaSQL.RFCEmisorRazonSocial + "%")
                );
                
            }
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCReceptorRazonSocial))
            {
                // Receiver counterpart of the issuer filter above, on RFC_Receptor and
                // RazonSocialReceptor.
                queryFactory.Where(x =>
                x.WhereLike(AliasTabla.convertAliasTodos("RFC_Receptor")?? "", parametrosBusquedaSQL.RFCReceptorRazonSocial??"")
                .OrWhereLike(AliasTabla.convertAliasTodos("RazonSocialReceptor")?? "", "%" + parametrosBusquedaSQL.RFCReceptorRazonSocial + "%")
                );
            }
            // Unlike the prefix filters, the company RFC is compared for exact equality.
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmpresa) && parametrosBusquedaSQL.RFCEmpresa != "TODOS")
            {
                // The company's CFDIs, issued or received, as in the SAT search ("TODOS", the
                // company combo's every-company choice, adds no condition).
                queryFactory.Where(x => x.Where(AliasTabla.convertAliasTodos("RFC_Emisor"), parametrosBusquedaSQL.RFCEmpresa)
                                .OrWhere(AliasTabla.convertAliasTodos("RFC_Receptor"), parametrosBusquedaSQL.RFCEmpresa)
                            );
            }
            // isFecha turns date filtering on; isFechaCompleto then picks a whole-day range over
            // the month and year choices.
            if (parametrosBusquedaSQL.isFecha)
            {
                if (parametrosBusquedaSQL.isFechaCompleto)
                {
                    // The range is widened to whole days: a FechaDesde at 10:15 becomes 00:00:00
                    // of its day, a FechaHasta at 08:00 becomes 23:59:59 of its day, and BETWEEN
                    // keeps both ends.
                    queryFactory.WhereBetween(AliasTabla.convertAliasTodos("Fecha")??"", parametrosBusquedaSQL.FechaDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0), parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
                }
                else { 
                    if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                    {
                        queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                    }
                    else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                    {
                        queryFactory.WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                    }
                    else if(parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                    {
                        queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                            .WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                    }
                }
            }
            // The same Query that was passed in, now carrying the added conditions.
            return queryFactory;
        }

        /// <summary>
        /// Every condition is a contains-match on BusquedaAvanzada, added as an OR at the query's
        /// top level without a group. It is therefore ORed with any condition the query already
        /// holds as well as with the others here. Blank input leaves the query unchanged.
        /// </summary>
        public static Query busquedaQuick(Query queryFactory, CFDI_TODOS cfdiTodos, ParametrosBusquedaSQL parametrosBusquedaSQL) {

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
            {
                // The text is wrapped in %, so "ABC" matches a Folio of "12ABC" or a Serie of
                // "ABC9", and any % or _ the user types acts as a LIKE wildcard.
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("UUID"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("Version"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                // Here the RFC columns are also searched by contains, unlike the whole-RFC match
                // in busquedaSlow.
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("RFC_Emisor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%").OrWhereLike(AliasTabla.convertAliasTodos("RazonSocialEmisor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("RFC_Receptor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%").OrWhereLike(AliasTabla.convertAliasTodos("RazonSocialReceptor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("TipoComprobante"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("Serie"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("Folio"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("UsoCFDI"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("MetodoPago"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                queryFactory.OrWhereLike(AliasTabla.convertAliasTodos("Movimiento"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
            }
            return queryFactory;
        }

        /// <summary>
        /// Movimiento must not be null, because Count() runs on it first and throws
        /// ArgumentNullException on null. Likewise, both RFC texts must not be null whenever
        /// Movimiento leads into the first branch.
        /// </summary>
        public static Query busquedaPanelPrincipal(Query queryFactory, CFDI_TODOS cfdiTodos, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            if (!(parametrosBusquedaSQL.Movimiento.Count() > 0 && parametrosBusquedaSQL.Movimiento != "TODOS") || parametrosBusquedaSQL.Movimiento == "Todos")
            {
                if (!(parametrosBusquedaSQL.Movimiento != "" && parametrosBusquedaSQL.Movimiento != "TODOS") || parametrosBusquedaSQL.Movimiento == "Todos")
                {
                    // With either RFC text filled, the query keeps rows whose RFC_Emisor equals
                    // the issuer text or whose RFC_Receptor equals the receiver text, by exact
                    // equality. When only the issuer is given, the receiver side compares
                    // RFC_Receptor to the empty string.
                    if (parametrosBusquedaSQL.RFCEmisorRazonSocial.Count() > 0 || parametrosBusquedaSQL.RFCReceptorRazonSocial.Count() > 0)
                    {
                        // This branch applies only the month and year choices; isFechaCompleto and
                        // the FechaDesde to FechaHasta range are not consulted.
                        if (parametrosBusquedaSQL.isFecha)
                        {
                            if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                            {
                                queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                    .WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                            }
                        }

                        queryFactory.Where(x =>
                        x.Where(AliasTabla.convertAliasTodos("RFC_Emisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial)
                        .OrWhere(AliasTabla.convertAliasTodos("RFC_Receptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial)
                        );
                    }
                    else
                    {
                        if (parametrosBusquedaSQL.isFecha)
                        {
                            if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                            {
                                queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                    .WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                            }
                        }
                    }
                }
            }
            else
            {
                // A direction was chosen: RECIBIDAS filters on the receiver side, EMITIDAS on the
                // issuer side, and any other value adds no movement or RFC condition and reaches
                // only the date filter below.
                if (parametrosBusquedaSQL.Movimiento == "RECIBIDAS")
                {
                    // Without a receiver RFC, only the movement is matched, through
                    // ParseMovimiento.parseSATMovimientoStringToSql; with one, the movement and an
                    // exact RFC_Receptor match are both required.
                    if (parametrosBusquedaSQL.RFCReceptorRazonSocial == null || parametrosBusquedaSQL.RFCReceptorRazonSocial == "")
                    {
                        queryFactory.Where(AliasTabla.convertAliasTodos("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                    }
                    else
                    {
                        if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                        {
                            queryFactory.Where(AliasTabla.convertAliasTodos("RFC_Receptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                        else
                        {
                            queryFactory.Where(AliasTabla.convertAliasTodos("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                            queryFactory.Where(AliasTabla.convertAliasTodos("RFC_Receptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                    }
                    // Received rows use only the month and year choices, never the whole-day
                    // range.
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                        {
                            queryFactory.WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                .WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                    }
                }
                else
                {
                    // Mirrors the RECIBIDAS case, on RFC_Emisor.
                    if (parametrosBusquedaSQL.Movimiento == "EMITIDAS")
                    {
                        if (parametrosBusquedaSQL.RFCEmisorRazonSocial == null || parametrosBusquedaSQL.RFCEmisorRazonSocial == "")
                        {
                            queryFactory.Where(AliasTabla.convertAliasTodos("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                        }
                        else
                        {
                            if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                            {
                                queryFactory.Where(AliasTabla.convertAliasTodos("RFC_Emisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }
                            else
                            {
                                queryFactory.Where(AliasTabla.convertAliasTodos("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                                queryFactory.Where(AliasTabla.convertAliasTodos("RFC_Emisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }
                        }

                    }
                    // This date block runs for EMITIDAS and for every other direction that reaches
                    // this else. It is the only place in this method where isFechaCompleto applies
                    // the whole-day FechaDesde to FechaHasta range.
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        if (parametrosBusquedaSQL.isFechaCompleto)
                        {
                            queryFactory.WhereBetween(AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.FechaDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0), parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));
                        }
                        else
                        {
                            if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio == "Todos")
                            {
                                queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes == "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                            }
                            else if (parametrosBusquedaSQL.BusquedaMes != "Todos" && parametrosBusquedaSQL.BusquedaAnio != "Todos")
                            {
                                queryFactory.WhereDatePart("month", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                    .WhereDatePart("year", AliasTabla.convertAliasTodos("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                            }
                        }
                    }
                }

            }

            // Returned even when no branch added a condition.
            return queryFactory;
        }
    }
}
