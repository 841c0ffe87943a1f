/*
 * Builds the WHERE part of a SqlKata query over SAT CFDI records, taking column names from
 * AliasTabla.convertAliasSAT and values from a ParametrosBusquedaSQL. Each method adds conditions
 * to the Query it is handed and returns that same object, so the caller keeps one query and can
 * pass it through more than one method. busquedaSlow ANDs one condition per filled field.
 * busquedaQuick adds a single OR group of contains matches across many columns.
 * busquedaPanelPrincipal filters by direction (received or issued) with the matching RFC and by
 * month/year. Some branches also rewrite fields of the parameter object they read.
 */
using System;
using System.Linq;
using Common.Enum;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using SqlKata;
using SqlKata.Compilers;
using System.Data;
using System.Data.SqlClient;

namespace Common.src.Utilerias.Consultas.SAT.Busqueda
{
    /// <summary>
    /// Holds only static methods and no state; every result depends on the Query and parameters
    /// passed in.
    /// </summary>
    public class BusquedaSATUtil
    {
        /// <summary>
        /// ANDs one condition for each non-blank field, so a row must satisfy all of them. A field
        /// that is null, empty or whitespace adds nothing, and with no fields set the query comes
        /// back as received. Most text fields use WhereStarts, a prefix match that SqlKata compares
        /// case-insensitively by default: UUID "ab" matches "AB12…" but not "12AB…".
        /// </summary>
        public static Query busquedaSlow(Query queryFactory, CFDI_SAT cfdiSAT, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            // Each block tests its own field, so the order of the blocks does not change which
            // rows match.
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.UUID))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("UUID"), parametrosBusquedaSQL.UUID);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Folio))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("Folio"), parametrosBusquedaSQL.Folio);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.UsoCFDI))
            {
                parametrosBusquedaSQL.UsoCFDI = parametrosBusquedaSQL.UsoCFDI == "TODOS" ? "" : parametrosBusquedaSQL.UsoCFDI;
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("UsoCFDI"), parametrosBusquedaSQL.UsoCFDI);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Serie))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("Serie"), parametrosBusquedaSQL.Serie);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Tipo))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("TipoComprobante"), parametrosBusquedaSQL.Tipo);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.TipoOrigen))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("Origen"), parametrosBusquedaSQL.TipoOrigen);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.TipoDato))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("TipoDato"), parametrosBusquedaSQL.TipoDato);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Status))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("Status"), parametrosBusquedaSQL.Status);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Movimiento))
            {
                parametrosBusquedaSQL.Movimiento = parametrosBusquedaSQL.Movimiento == "TODOS" ? "" : parametrosBusquedaSQL.Movimiento;
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("Movimiento"), parametrosBusquedaSQL.Movimiento);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.Version))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("Version"), parametrosBusquedaSQL.Version);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.TipoProcedenciaXML))
            {
                queryFactory.WhereStarts(AliasTabla.convertAliasSAT("Procedencia"), parametrosBusquedaSQL.TipoProcedenciaXML);
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmisorRazonSocial))
            {
                // Grouped in a nested Where so the OR stays inside the parentheses and the group
                // as a whole is ANDed with the other filters. The RFC side uses the text as given,
                // with no wildcards added, so it is an exact (case-insensitive) match unless the
                // user types % or _. The name side is wrapped in % and matches anywhere: "ACME"
                // finds "Grupo Acme SA".
                queryFactory.Where(x => x.WhereLike(AliasTabla.convertAliasSAT("RFC_Emisor") ?? "", parametrosBusquedaSQL.RFCEmisorRazonSocial ?? "")
                                .OrWhereLike(AliasTabla.convertAliasSAT("RazonSocialEmisor") ?? "", "%" + parametrosBusquedaSQL.RFCEmisorRazonSocial + "%")
                            );
            }


            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCReceptorRazonSocial))
            {
                // Same rule as the issuer group, applied to the receiver's RFC and name.
                queryFactory.Where(x => x.WhereLike(AliasTabla.convertAliasSAT("RFC_Receptor")??"", parametrosBusquedaSQL.RFCReceptorRazonSocial??"")
                                .OrWhereLike(AliasTabla.convertAliasSAT("RazonSocialReceptor") ?? "", "%" + parametrosBusquedaSQL.RFCReceptorRazonSocial + "%")
                            );
            }

            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.RFCEmpresa) && parametrosBusquedaSQL.RFCEmpresa != "TODOS")
            {
                // The company's CFDIs, issued or received: exact RFC on either side, grouped as
                // the main panel does with no direction chosen ("TODOS", the company combo's
                // every-company choice, adds no condition).
                queryFactory.Where(x => x.Where(AliasTabla.convertAliasSAT("RFC_Emisor"), parametrosBusquedaSQL.RFCEmpresa)
                                .OrWhere(AliasTabla.convertAliasSAT("RFC_Receptor"), parametrosBusquedaSQL.RFCEmpresa)
                            );
            }

            // The date filter runs only when isFecha is set. isFechaCompleto then selects an
            // explicit day range; otherwise the month/year pickers are used.
            if (parametrosBusquedaSQL.isFecha)
            {
                if (parametrosBusquedaSQL.isFechaCompleto)
                {
                    // Takes whole days: FechaDesde is cut to midnight and FechaHasta is pushed to
                    // 23:59:59 of its day. For example, a range from day D1 to day D2 becomes
                    // BETWEEN D1 00:00:00 AND D2 23:59:59, so records from any time on D2 up to
                    // that second are included. Each bound is rebuilt from its year-to-second
                    // parts, so fractions of a second are dropped.
                    queryFactory.WhereBetween(AliasTabla.convertAliasSAT("Fecha")??"",
                                new DateTime(
                                    parametrosBusquedaSQL.FechaDesde.Date.AddHours(00).AddMinutes(00).AddSeconds(00).Year,
                                    parametrosBusquedaSQL.FechaDesde.Date.AddHours(00).AddMinutes(00).AddSeconds(00).Month,
                                    parametrosBusquedaSQL.FechaDesde.Date.AddHours(00).AddMinutes(00).AddSeconds(00).Day,
                                    parametrosBusquedaSQL.FechaDesde.Date.AddHours(00).AddMinutes(00).AddSeconds(00).Hour,
                                    parametrosBusquedaSQL.FechaDesde.Date.AddMinutes(00).AddMinutes(00).AddSeconds(00).Minute,
                                    parametrosBusquedaSQL.FechaDesde.Date.AddSeconds(00).AddMinutes(00).AddSeconds(00).Second
                                ),
                                new DateTime(
                                    parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59).Year,
                                    parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59).Month,
                                    parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59).Day,
                                    parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59).Hour,
                                    parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59).Minute,
                                    parametrosBusquedaSQL.FechaHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59).Second
                                    ));
                }
                else
                {
                    if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() == "todos")
                    {
                        queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                    }
                    else if (parametrosBusquedaSQL.BusquedaMes.ToLower() == "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                    {
                        queryFactory.WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                    }
                    else if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                    {
                        queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                .WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                    }
                }
            }

            // The same instance that was passed in, now carrying the added conditions.
            return queryFactory;
        }

        /// <summary>
        /// Quick text search: one term is looked for anywhere in any of the listed columns. A blank
        /// term leaves the query unchanged.
        /// </summary>
        public static Query busquedaQuick(Query queryFactory, CFDI_SAT cfdiSAT, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            /*ASIGNA TODOS LOS PARAMETROS SOLICITADOS, PARA SER VINCULADOS COMO UN "O" */
            if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
            {
                // These conditions are wrapped in one group, so the OR stays local to this
                // search and any AND filters already on queryFactory still limit the rows.
                queryFactory.Where(q =>
                {
                    // Each column is tested with "%term%", so "123" matches "A-1234". In a nested
                    // group SqlKata drops the leading OR of the first condition, and the rest join
                    // it with OR. % or _ typed by the user are not escaped and act as wildcards.
                    q.OrWhereLike(AliasTabla.convertAliasSAT("UUID"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Version"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("RFC_Emisor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("RazonSocialEmisor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("RFC_Receptor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("RazonSocialReceptor"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("TipoComprobante"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Serie"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Folio"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("UsoCFDI"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("MetodoPago"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Moneda"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("TipoCambio"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Movimiento"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("PacCertificador"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    // Date and amount columns are matched with the same text pattern as the string
                    // columns.
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Fecha"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Status"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("FormaPago"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("CondicionesPago"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Descripcion"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("LugarExpedicion"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("SubTotal"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Descuento"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("Total"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("TotalTrasladado"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    q.OrWhereLike(AliasTabla.convertAliasSAT("TotalRetenidos"), "%" + parametrosBusquedaSQL.BusquedaAvanzada + "%");
                    return q;
                });
            }
            
            // Returned whether or not a group was added.
            return queryFactory;
        }

        /// <summary>
        /// Filter for the main panel. A chosen direction ("RECIBIDAS" or "EMITIDAS") is filtered
        /// together with the RFC for that side. With no direction chosen, either RFC may match. The
        /// month/year filter is applied in every branch where isFecha is set. Movimiento must be
        /// non-null, and in the no-direction branch both RFC fields must be non-null too, because
        /// Count() is called on them.
        /// </summary>
        public static Query busquedaPanelPrincipal(Query queryFactory, CFDI_SAT cfdiSAT, ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            if (parametrosBusquedaSQL.Movimiento.Count() > 0 && !(parametrosBusquedaSQL.Movimiento == "") && !(parametrosBusquedaSQL.Movimiento == "TODOS") && !(parametrosBusquedaSQL.Movimiento == "Todos"))
            {
                /*ASIGNA EL PARAMETRO REQUERIDO*/
                if (parametrosBusquedaSQL.Movimiento == "RECIBIDAS")
                {
                    // With no receiver RFC, only the direction is filtered. Movimiento is compared
                    // with the stored value that parseSATMovimientoStringToSql gives for the
                    // label.
                    if (parametrosBusquedaSQL.RFCReceptorRazonSocial == null || parametrosBusquedaSQL.RFCReceptorRazonSocial == "")
                    {
                        queryFactory.Where(AliasTabla.convertAliasSAT("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                    }
                    else
                    {
                        // Movimiento here is "RECIBIDAS", so the test is false and the else branch
                        // adds both conditions. Direction and exact RFC_Receptor equality are
                        // ANDed.
                        if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                        {
                            queryFactory.Where(AliasTabla.convertAliasSAT("RFC_Receptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                        else
                        {
                            queryFactory.Where(AliasTabla.convertAliasSAT("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                            queryFactory.Where(AliasTabla.convertAliasSAT("RFC_Receptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial);
                        }
                    }
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() == "todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes.ToLower() == "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                        {
                            queryFactory.WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                .WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                    }
                }
                else
                {
                    // Only "EMITIDAS" adds direction and issuer conditions. Any other direction
                    // label reaches the date filter below with no direction or RFC condition.
                    if (parametrosBusquedaSQL.Movimiento == "EMITIDAS")
                    {
                        if (parametrosBusquedaSQL.RFCEmisorRazonSocial == null || parametrosBusquedaSQL.RFCEmisorRazonSocial == "")
                        {
                            queryFactory.Where(AliasTabla.convertAliasSAT("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                        }
                        else
                        {
                            if (parametrosBusquedaSQL.Movimiento == null || parametrosBusquedaSQL.Movimiento == "")
                            {
                                queryFactory.Where(AliasTabla.convertAliasSAT("RFC_Emisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }
                            else
                            {
                                queryFactory.Where(AliasTabla.convertAliasSAT("Movimiento"), ParseMovimiento.parseSATMovimientoStringToSql(parametrosBusquedaSQL.Movimiento));
                                queryFactory.Where(AliasTabla.convertAliasSAT("RFC_Emisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial);
                            }
                        }
                    }
                    // Sits outside the EMITIDAS check, so the date filter applies to every
                    // direction label that is not RECIBIDAS.
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() == "todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes.ToLower() == "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                        {
                            queryFactory.WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                .WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                    }
                }
            }
            else
            {
                // Reached when no direction is chosen. If either RFC is filled, the date filter is
                // added first and then the RFC group.
                if (parametrosBusquedaSQL.RFCEmisorRazonSocial.Count() > 0 || parametrosBusquedaSQL.RFCReceptorRazonSocial.Count() > 0)
                {
                    /*CARGA TODOS LOS PARAMETROS Y ASIGNA A LA CONSULTA*/
                    if (parametrosBusquedaSQL.isFecha)
                    {
                        if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() == "todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes.ToLower() == "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                        {
                            queryFactory.WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                        else if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                        {
                            queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                                .WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                        }
                    }
                    // Grouped so the OR is ANDed with the date conditions as a single unit, and
                    // both sides are exact matches. With only the issuer RFC "X" filled, the
                    // result is RFC_Emisor = 'X' OR RFC_Receptor = '', so the empty receiver value
                    // still takes part in the comparison.
                    queryFactory.Where(x => x.Where(AliasTabla.convertAliasSAT("RFC_Emisor"), parametrosBusquedaSQL.RFCEmisorRazonSocial)
                              .OrWhere(AliasTabla.convertAliasSAT("RFC_Receptor"), parametrosBusquedaSQL.RFCReceptorRazonSocial)
                        );
                }
                else if(parametrosBusquedaSQL.isFecha)
                {
                    // No direction and no RFC: only the month/year filter is applied. If isFecha
                    // is false as well, the query is returned unchanged.
                    if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() == "todos")
                    {
                        queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes);
                    }
                    else if (parametrosBusquedaSQL.BusquedaMes.ToLower() == "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                    {
                        queryFactory.WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                    }
                    else if (parametrosBusquedaSQL.BusquedaMes.ToLower() != "todos" && parametrosBusquedaSQL.BusquedaAnio.ToLower() != "todos")
                    {
                        queryFactory.WhereDatePart("month", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaMes)
                            .WhereDatePart("year", AliasTabla.convertAliasSAT("Fecha"), parametrosBusquedaSQL.BusquedaAnio);
                    }
                }
            }

            // Returns the caller's query object with the panel conditions added.
            return queryFactory;
        }
    }
}
