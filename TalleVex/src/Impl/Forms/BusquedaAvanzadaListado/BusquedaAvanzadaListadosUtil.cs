using Common.src.Model.Parametros;
using Common.src.Utilerias;
using System;

namespace TalleVex.src.Impl.Forms.BusquedaAvanzadaListado
{
    /// <summary>
    /// Has no fields and only static methods, so all state lives in the ParametrosBusquedaSQL
    /// instance the caller passes in, and each method hands back that same instance.
    /// </summary>
    public class BusquedaAvanzadaListadosUtil
    {


        public static ParametrosBusquedaSQL convertListadoTodos(ParametrosBusquedaSQL _parametrosBusquedaSQLTodos, string rfcEmpresa, string movimiento, string mes, string anio)
        {
            // The uppercased copies are also what gets stored in BusquedaMes and BusquedaAnio
            // further down, so "marzo" is saved as "MARZO".
            mes = mes.ToUpper();
            anio = anio.ToUpper();

            //Caso 1: TODOS, TODOS, TODOS
            if (rfcEmpresa == "TODOS")
            {
                if (movimiento == "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = false;
                    _parametrosBusquedaSQLTodos.Movimiento = "";
                    _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.isFecha = false;
                }
                else if (movimiento != "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    // Reached when a movement is chosen but neither date part is. The two flags
                    // are set before movimiento is checked, so a value other than EMITIDAS or
                    // RECIBIDAS gets only these two assignments and keeps its previous Movimiento,
                    // RFC and isFecha values.
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    // No single company was chosen, so both RFC fields stay empty and Movimiento
                    // alone carries the filter.
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        // Mirrors the EMITIDAS branch: the RFC assignments come in the other
                        // order, but both end up empty, so the two results differ only in
                        // Movimiento.
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio == "TODOS")
                {
                    // Month only: isFecha is switched on and BusquedaMes is set, while
                    // BusquedaAnio is not assigned and keeps any earlier value.
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQLTodos.Movimiento = "";
                    _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.isFecha = true;
                    _parametrosBusquedaSQLTodos.BusquedaMes = mes;
                }
                else if (movimiento == "TODOS" && mes == "TODOS" && anio != "TODOS")
                {
                    // Year only: the converse of the month-only branch, so BusquedaMes keeps
                    // whatever the object already held.
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQLTodos.Movimiento = "";
                    _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.isFecha = true;
                    _parametrosBusquedaSQLTodos.BusquedaAnio = anio;
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio != "TODOS")
                {
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQLTodos.Movimiento = "";
                    _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.isFecha = true;
                    _parametrosBusquedaSQLTodos.BusquedaMes = mes;
                    _parametrosBusquedaSQLTodos.BusquedaAnio = anio;
                }
                else if (movimiento != "TODOS" && mes != "TODOS" && anio != "TODOS")
                {
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    }
                    // The date fields are assigned after the movement check, so they apply even
                    // when movimiento is neither EMITIDAS nor RECIBIDAS; in that case Movimiento
                    // and the RFC fields keep their earlier values.
                    _parametrosBusquedaSQLTodos.isFecha = true;
                    _parametrosBusquedaSQLTodos.BusquedaMes = mes;
                    _parametrosBusquedaSQLTodos.BusquedaAnio = anio;
                }
            }

            //Caso 2: RFCEmpresa, TODOS, TODOS
            //Caso 3: RFCEmpresa, EMITIDA/RECIBIDA, TODOS
            //Caso 4: RFCEmpresa, TODOS, ANIO
            //Caso 5: RFCEmpresa, EMITIDA/RECIBIDA, ANIO
            else
            {
                _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                // With a company and EMITIDAS, the filter is on the issuer side: rfcEmpresa goes
                // into RFCEmisorRazonSocial and the receiver field is cleared.
                if (movimiento == "EMITIDAS")
                {
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = true;
                        _parametrosBusquedaSQLTodos.BusquedaMes = mes;
                        _parametrosBusquedaSQLTodos.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "RECIBIDAS")
                {
                    // RECIBIDAS puts the company on the receiver side and clears the issuer field,
                    // and follows the same date rule as EMITIDAS.
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = true;
                        _parametrosBusquedaSQLTodos.BusquedaMes = mes;
                        _parametrosBusquedaSQLTodos.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "TODOS")
                {
                    // With every movement for one company, Movimiento is blanked and the same RFC
                    // goes into both the receiver and the issuer field, so the object names the
                    // company on both sides.
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = true;
                        _parametrosBusquedaSQLTodos.BusquedaMes = mes;
                        _parametrosBusquedaSQLTodos.BusquedaAnio = anio;
                    }
                }
            }

            // Returns the instance it was given, already changed, so a caller holding the original
            // reference sees the new values whether or not it uses the return value.
            return _parametrosBusquedaSQLTodos;
        }

        /// <summary>
        /// Applies the same decision table as convertListadoTodos, field for field. The only
        /// textual difference is the order of assignments in the month-and-year branch without a
        /// movement, and that order does not change the result.
        /// </summary>
        public static ParametrosBusquedaSQL convertListadoSAT(ParametrosBusquedaSQL _parametrosBusquedaSQLSAT, string rfcEmpresa, string movimiento, string mes, string anio)
        {
            mes = mes.ToUpper();
            anio = anio.ToUpper();

            //Caso 1: TODOS, TODOS, TODOS
            if (rfcEmpresa == "TODOS")
            {
                if (movimiento == "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    _parametrosBusquedaSQLSAT.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLSAT.isBusquedaAvanzadaListado = false;
                    _parametrosBusquedaSQLSAT.Movimiento = "";
                    _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.isFecha = false;
                }
                else if (movimiento != "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    // As in convertListadoTodos, a movement outside EMITIDAS and RECIBIDAS gets
                    // only the two flag assignments in this branch.
                    _parametrosBusquedaSQLSAT.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLSAT.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.isFecha = false;
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.isFecha = false;
                    }
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio == "TODOS")
                {
                    // Only BusquedaMes is written here, so a year left over from an earlier call
                    // on this object stays in BusquedaAnio.
                    _parametrosBusquedaSQLSAT.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLSAT.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQLSAT.Movimiento = "";
                    _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.isFecha = true;
                    _parametrosBusquedaSQLSAT.BusquedaMes = mes;
                }
                else if (movimiento == "TODOS" && mes == "TODOS" && anio != "TODOS")
                {
                    // Only BusquedaAnio is written here, so any earlier BusquedaMes stays in
                    // place.
                    _parametrosBusquedaSQLSAT.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLSAT.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQLSAT.Movimiento = "";
                    _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.isFecha = true;
                    _parametrosBusquedaSQLSAT.BusquedaAnio = anio;
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio != "TODOS")
                {
                    // isFecha is set after the month and year here, but the end state matches the
                    // same branch in convertListadoTodos.
                    _parametrosBusquedaSQLSAT.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLSAT.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQLSAT.Movimiento = "";
                    _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLSAT.BusquedaMes = mes;
                    _parametrosBusquedaSQLSAT.BusquedaAnio = anio;
                    _parametrosBusquedaSQLSAT.isFecha = true;
                }
                else if (movimiento != "TODOS" && mes != "TODOS" && anio != "TODOS")
                {
                    // A movement with exactly one date part matches none of these conditions, so
                    // the object is returned as it came in.
                    _parametrosBusquedaSQLSAT.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLSAT.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                    }
                    // The date fields are written whatever the movement value is, because they
                    // come after the EMITIDAS/RECIBIDAS check.
                    _parametrosBusquedaSQLSAT.isFecha = true;
                    _parametrosBusquedaSQLSAT.BusquedaMes = mes;
                    _parametrosBusquedaSQLSAT.BusquedaAnio = anio;
                }
            }
            //Caso 2: RFCEmpresa, TODOS, TODOS
            //Caso 3: RFCEmpresa, EMITIDA/RECIBIDA, TODOS
            //Caso 4: RFCEmpresa, TODOS, ANIO
            //Caso 5: RFCEmpresa, EMITIDA/RECIBIDA, ANIO
            else
            {
                _parametrosBusquedaSQLSAT.BusquedaAvanzada = null;
                _parametrosBusquedaSQLSAT.isBusquedaAvanzadaListado = true;
                if (movimiento == "EMITIDAS")
                {
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.isFecha = true;
                        _parametrosBusquedaSQLSAT.BusquedaMes = mes;
                        _parametrosBusquedaSQLSAT.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "RECIBIDAS")
                {
                    // Receiver-side filter: the company RFC goes into RFCReceptorRazonSocial and
                    // the issuer field is emptied.
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = movimiento;
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.isFecha = true;
                        _parametrosBusquedaSQLSAT.BusquedaMes = mes;
                        _parametrosBusquedaSQLSAT.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "TODOS")
                {
                    // For one company with every movement, both RFC fields receive rfcEmpresa and
                    // Movimiento is blanked.
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = "";
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLSAT.Movimiento = "";
                        _parametrosBusquedaSQLSAT.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLSAT.isFecha = true;
                        _parametrosBusquedaSQLSAT.BusquedaMes = mes;
                        _parametrosBusquedaSQLSAT.BusquedaAnio = anio;
                    }
                }
            }

            // The returned reference is the argument itself, not a copy.
            return _parametrosBusquedaSQLSAT;
        }

        /// <summary>
        /// Applies the same decision table as convertListadoTodos and convertListadoSAT. Every
        /// branch assigns the same fields with the same values, so the three methods give identical
        /// objects for identical input.
        /// </summary>
        public static ParametrosBusquedaSQL convertListadoLocal(ParametrosBusquedaSQL _parametrosBusquedaSQL, string rfcEmpresa, string movimiento, string mes, string anio)
        {
            mes = mes.ToUpper();
            anio = anio.ToUpper();

            //Caso 1: TODOS, TODOS, TODOS
            if (rfcEmpresa == "TODOS")
            {
                if (movimiento == "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    // The only outcome that sets isBusquedaAvanzadaListado to false. BusquedaMes
                    // and BusquedaAnio are not cleared here.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = false;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = false;
                }
                else if (movimiento != "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    // The flags are set before movimiento is checked, so for a movement other than
                    // EMITIDAS or RECIBIDAS only BusquedaAvanzada and the listing flag change.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio == "TODOS")
                {
                    // Month without year: BusquedaAnio is not reset, so a value from an earlier
                    // call on the same object stays in it.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaMes = mes;
                }
                else if (movimiento == "TODOS" && mes == "TODOS" && anio != "TODOS")
                {
                    // Year without month: BusquedaMes keeps its earlier value.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaAnio = anio;
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio != "TODOS")
                {
                    // The year is assigned before the month here; the order has no effect on the
                    // outcome.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaAnio = anio;
                    _parametrosBusquedaSQL.BusquedaMes = mes;
                }
                else if (movimiento != "TODOS" && mes != "TODOS" && anio != "TODOS")
                {
                    // For a chosen movement with only the month or only the year set, no branch of
                    // this block runs, and the object comes back unchanged.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    }
                    // These three assignments follow the movement check, so they run even for a
                    // movement value the checks above do not recognise.
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaMes = mes;
                    _parametrosBusquedaSQL.BusquedaAnio = anio;
                }
            }
            //Caso 2: RFCEmpresa, TODOS, TODOS
            //Caso 3: RFCEmpresa, EMITIDA/RECIBIDA, TODOS
            //Caso 4: RFCEmpresa, TODOS, ANIO
            //Caso 5: RFCEmpresa, EMITIDA/RECIBIDA, ANIO
            else
            {
                _parametrosBusquedaSQL.BusquedaAvanzada = null;
                _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                if (movimiento == "EMITIDAS")
                {
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = true;
                        _parametrosBusquedaSQL.BusquedaMes = mes;
                        _parametrosBusquedaSQL.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "RECIBIDAS")
                {
                    // RECIBIDAS swaps the sides: rfcEmpresa goes to the receiver and the issuer
                    // field is cleared, with the same date rule as EMITIDAS.
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = true;
                        _parametrosBusquedaSQL.BusquedaMes = mes;
                        _parametrosBusquedaSQL.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "TODOS")
                {
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQL.Movimiento = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQL.Movimiento = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = true;
                        _parametrosBusquedaSQL.BusquedaMes = mes;
                        _parametrosBusquedaSQL.BusquedaAnio = anio;
                    }
                }
            }

            // Hands back the same object that was passed in.
            return _parametrosBusquedaSQL;
        }

        public static ParametrosBusquedaSQL convertListadoRetencion(ParametrosBusquedaSQL _parametrosBusquedaSQL, string rfcEmpresa, string movimiento, string mes, string anio)
        {
            mes = mes.ToUpper();
            anio = anio.ToUpper();

            //Caso 1: TODOS, TODOS, TODOS
            if (rfcEmpresa == "TODOS")
            {
                if (movimiento == "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    // As in the other methods, this is the only path that turns the listing flag
                    // off.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = false;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = false;
                }
                else if (movimiento != "TODOS" && mes == "TODOS" && anio == "TODOS")
                {
                    // An unrecognised movement here gets only the two flag assignments and keeps
                    // its earlier filter fields.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio == "TODOS")
                {
                    // Month only: BusquedaAnio is left as it was.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaMes = mes;
                }
                else if (movimiento == "TODOS" && mes == "TODOS" && anio != "TODOS")
                {
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaMes = mes;
                    _parametrosBusquedaSQL.BusquedaAnio = anio;
                }
                else if (movimiento == "TODOS" && mes != "TODOS" && anio != "TODOS")
                {
                    // Month and year with every movement: both date fields are copied and isFecha
                    // is turned on.
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQL.Movimiento = "";
                    _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaMes = mes;
                    _parametrosBusquedaSQL.BusquedaAnio = anio;
                }
                else if (movimiento != "TODOS" && mes != "TODOS")
                {
                    _parametrosBusquedaSQL.BusquedaAvanzada = null;
                    _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                    }
                    // These date assignments run after the movement check, so they apply to any
                    // movement value that reaches this branch.
                    _parametrosBusquedaSQL.isFecha = true;
                    _parametrosBusquedaSQL.BusquedaMes = mes;
                    _parametrosBusquedaSQL.BusquedaAnio = anio;
                }
            }
            //Caso 2: RFCEmpresa, TODOS, TODOS
            //Caso 3: RFCEmpresa, EMITIDA/RECIBIDA, TODOS
            //Caso 4: RFCEmpresa, TODOS, ANIO
            //Caso 5: RFCEmpresa, EMITIDA/RECIBIDA, ANIO
            else
            {
                // The company branch has the same logic as convertListadoTodos; both flags are set
                // before movimiento is inspected.
                _parametrosBusquedaSQL.BusquedaAvanzada = null;
                _parametrosBusquedaSQL.isBusquedaAvanzadaListado = true;
                if (movimiento == "EMITIDAS")
                {
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = true;
                        _parametrosBusquedaSQL.BusquedaMes = mes;
                        _parametrosBusquedaSQL.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "RECIBIDAS")
                {
                    // Receiver-side filter, with the same date rule as the EMITIDAS branch above.
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQL.Movimiento = movimiento;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = true;
                        _parametrosBusquedaSQL.BusquedaMes = mes;
                        _parametrosBusquedaSQL.BusquedaAnio = anio;
                    }
                }
                else if (movimiento == "TODOS")
                {
                    // All movements for one company: rfcEmpresa goes into both RFC fields and
                    // Movimiento is emptied.
                    if (mes == "TODOS" && anio == "TODOS")
                    {
                        _parametrosBusquedaSQL.Movimiento = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQL.Movimiento = "";
                        _parametrosBusquedaSQL.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQL.RFCEmisorRazonSocial = rfcEmpresa;
                        // The month and year are written before isFecha here; the order does not
                        // change the result.
                        _parametrosBusquedaSQL.BusquedaMes = mes;
                        _parametrosBusquedaSQL.BusquedaAnio = anio;
                        _parametrosBusquedaSQL.isFecha = true;
                    }
                }
            }

            // Returns the mutated argument.
            return _parametrosBusquedaSQL;
        }

        public static ParametrosBusquedaSQL convertListadoPagos(ParametrosBusquedaSQL _parametrosBusquedaSQLTodos, string rfcEmpresa, string movimiento, string mes)
        {
            //Caso 1: TODOS, TODOS, TODOS
            if (rfcEmpresa == "TODOS")
            {
                if (movimiento == "TODOS" && mes == "TODOS")
                {
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = false;
                    _parametrosBusquedaSQLTodos.Movimiento = "";
                    _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.isFecha = false;
                }
                else if (movimiento != "TODOS" && mes == "TODOS")
                {
                    // For a movement other than EMITIDAS or RECIBIDAS, only the two flags change
                    // in this branch.
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                }
                else if (movimiento == "TODOS" && mes != "TODOS")
                {
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    _parametrosBusquedaSQLTodos.Movimiento = "";
                    _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    _parametrosBusquedaSQLTodos.isFecha = true;
                    _parametrosBusquedaSQLTodos.FechaDesde = DatetimeUtils.fechaDesdeConvertStringToDateTime(mes);
                    _parametrosBusquedaSQLTodos.FechaHasta = DatetimeUtils.fechaHastaConvertStringToDateTime(mes);
                }
                else if (movimiento != "TODOS" && mes != "TODOS")
                {
                    // Movement plus month: the date range is assigned after the movement check, so
                    // it is set even for an unrecognised movement value.
                    _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                    _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                    if (movimiento == "EMITIDAS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                    }
                    else if (movimiento == "RECIBIDAS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                    }
                    // FechaDesde and FechaHasta are computed by the same two DatetimeUtils calls
                    // as in the month-only branch.
                    _parametrosBusquedaSQLTodos.isFecha = true;
                    _parametrosBusquedaSQLTodos.FechaDesde = DatetimeUtils.fechaDesdeConvertStringToDateTime(mes);
                    _parametrosBusquedaSQLTodos.FechaHasta = DatetimeUtils.fechaHastaConvertStringToDateTime(mes);
                }
            }

            //Caso 2: RFCEmpresa, TODOS, TODOS
            //Caso 3: RFCEmpresa, EMITIDA/RECIBIDA, TODOS
            //Caso 4: RFCEmpresa, TODOS, ANIO
            //Caso 5: RFCEmpresa, EMITIDA/RECIBIDA, ANIO
            else
            {
                // For a specific company the listing flag is always on, and an unrecognised
                // movement changes nothing beyond the two flags.
                _parametrosBusquedaSQLTodos.BusquedaAvanzada = null;
                _parametrosBusquedaSQLTodos.isBusquedaAvanzadaListado = true;
                if (movimiento == "EMITIDAS")
                {
                    // With EMITIDAS and no month, the company goes in the issuer field and isFecha
                    // is false, so any earlier FechaDesde and FechaHasta stay on the object.
                    if (mes == "TODOS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = true;
                        // With a month, both range ends are filled from mes and isFecha is turned
                        // on.
                        _parametrosBusquedaSQLTodos.FechaDesde = DatetimeUtils.fechaDesdeConvertStringToDateTime(mes);
                        _parametrosBusquedaSQLTodos.FechaHasta = DatetimeUtils.fechaHastaConvertStringToDateTime(mes);
                    }
                }
                else if (movimiento == "RECIBIDAS")
                {
                    // RECIBIDAS puts the company in the receiver field and clears the issuer
                    // field, with the same month rule.
                    if (mes == "TODOS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = movimiento;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = true;
                        _parametrosBusquedaSQLTodos.FechaDesde = DatetimeUtils.fechaDesdeConvertStringToDateTime(mes);
                        _parametrosBusquedaSQLTodos.FechaHasta = DatetimeUtils.fechaHastaConvertStringToDateTime(mes);
                    }
                }
                else if (movimiento == "TODOS")
                {
                    if (mes == "TODOS")
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = false;
                    }
                    else
                    {
                        _parametrosBusquedaSQLTodos.Movimiento = "";
                        _parametrosBusquedaSQLTodos.RFCReceptorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.RFCEmisorRazonSocial = rfcEmpresa;
                        _parametrosBusquedaSQLTodos.isFecha = true;
                        // Same range conversion as the other branches; the bounds depend only on
                        // mes.
                        _parametrosBusquedaSQLTodos.FechaDesde = DatetimeUtils.fechaDesdeConvertStringToDateTime(mes);
                        _parametrosBusquedaSQLTodos.FechaHasta = DatetimeUtils.fechaHastaConvertStringToDateTime(mes);
                    }
                }
            }

            // The returned object is the one passed in, now carrying the RFC, movement and
            // date-range settings.
            return _parametrosBusquedaSQLTodos;
        }

    }
}
