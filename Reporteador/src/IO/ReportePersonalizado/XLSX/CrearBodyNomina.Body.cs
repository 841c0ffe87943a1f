/*
 * Writes the payroll level of the custom report into the workbook manager, one receipt at a time,
 * and shares the row cursor fila with the rest of the partial class. createNominaBody works out
 * how many rows a receipt needs from the group flags and the receipt's detail lists. For each row
 * it first calls escribirComprobanteNomina to stamp the number, invoice and payroll columns, then
 * fills the detail columns and advances fila. setValor and setNumero map a header name to its
 * column, so a value whose header was not selected is dropped without error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    /// <summary>
    /// Body of the payroll level of the custom report, written like the other levels: column 1
    /// holds the receipt number and each value goes to column 2 plus the position of its header
    /// name in DictListaColulumnas.Values. A receipt gets one row per perception, deduction, other
    /// payment and disability of the groups the headers were expanded for, each row repeating the
    /// invoice and payroll columns; a receipt without such detail gets one row.
    /// </summary>
    public partial class CrearBodyNomina
    {
        public void createNominaBody()
        {
            // With no body there is nothing to write and fila stays where it was.
            if (_body == null)
            {
                return;
            }
            // numero counts receipts, not rows. Every row of one receipt shows the same number,
            // and it grows by one only after all of that receipt's rows are written.
            int numero = 1;
            int totalRegistros = _body.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte personalizado: {totalRegistros}", TipoLog.LOG_INFO);
            // Newest first, like the other levels.
            foreach (var item in _body.OrderByDescending(x => x.Comprobante.Fecha).ToList())
            {
                LoggerService.LogInfo($"Generando el reporte personalizado | Total: {numero}- {totalRegistros}", TipoLog.LOG_INFO);
                NominaModel nomina = item.Nomina12;
                // Remembers the first row of this receipt. If no detail group writes anything,
                // fila still equals it at the end and the fallback row is written.
                int filaInicial = fila;

                // The payroll mapping hands the perceptions of the receipt as report rows
                // (PercepcionesReporte), grouped by the key the report asks for.
                if (_IsPecepcion && nomina?.Percepciones?.PercepcionesReporte != null)
                {
                    foreach (var percepcion in nomina.Percepciones.PercepcionesReporte)
                    {
                        // Overtime comes from the receipt's own list, else from _horasExtra, else
                        // an empty list, and only entries whose IdGuidPercepcion matches this
                        // perception are kept. Null lists therefore give zero matches instead of
                        // an exception.
                        var horasExtra = (nomina.HorasExtras ?? _horasExtra ?? new List<HorasExtraModel>())
                            .Where(h => h.IdGuidPercepcion == percepcion.IdGuidPercepcion).ToList();
                        // One row per overtime entry of the perception, or one row when it has none.
                        int filasPercepcion = horasExtra.Count > 0 && _IsHorasExtra ? horasExtra.Count : 1;
                        // Example: a perception with three matching overtime entries and
                        // _IsHorasExtra on gives three rows, with entry h on row h. With
                        // _IsHorasExtra off, the same perception gives one row and the overtime
                        // columns stay empty.
                        for (int h = 0; h < filasPercepcion; h++)
                        {
                            // Every row repeats the invoice and payroll columns before its detail
                            // is written, so each row can be read on its own.
                            escribirComprobanteNomina(item, numero);
                            setValor("Nómina | Tipo", percepcion.TipoPercepcion);
                            setValor("Nómina | Clave", percepcion.Clave);
                            setValor("Nómina | Concepto", percepcion.Concepto);
                            setNumero("Nómina | ImporteGravado", percepcion.ImporteGravado);
                            setNumero("Nómina | ImporteExento", percepcion.ImporteExento);
                            // The count check keeps horasExtra[h] in range: with no matches, the
                            // single row skips this block instead of indexing an empty list.
                            if (_IsHorasExtra && horasExtra.Count > 0)
                            {
                                setValor("Nómina | Tipo Percepción", percepcion.TipoPercepcion);
                                setValor("Nómina | Dias", horasExtra[h].Dia);
                                setValor("Nómina | TipoHoras", horasExtra[h].TipoHora);
                                setValor("Nómina | HorasExtra", horasExtra[h].HoraExtra);
                                setNumero("Nómina | ImportePagado", horasExtra[h].ImportePagado);
                            }
                            // Retirement and severance nodes belong to the perception types that
                            // carry them in the SAT catalogue (039/044 and 022/023/025).
                            var jubilacion = nomina.Percepciones.JubilacionPensionRetiro;
                            // The retirement node belongs to the receipt, so its totals repeat on
                            // every row of a matching perception, including each of its overtime
                            // rows.
                            if (_IsJubilacionPensionRetiro && jubilacion != null && (percepcion.TipoPercepcion == "039" || percepcion.TipoPercepcion == "044"))
                            {
                                setValor("Nómina | Tipo Percepción", percepcion.TipoPercepcion);
                                setNumero("Nómina | TotalUnaExhibicion", jubilacion.TotalUnaExhibicion);
                                setNumero("Nómina | TotalParcialidad", jubilacion.TotalParcialidad);
                                setNumero("Nómina | MontoDiario", jubilacion.MontoDiario);
                                setNumero("Nómina | IngresoAcumulable", jubilacion.IngresoAcomulable);
                                setNumero("Nómina | IngresoNoAcumulable", jubilacion.IngresoNoAcomulable);
                            }
                            // Same pattern as the retirement node: the severance totals repeat on
                            // each row of a perception of one of the listed types.
                            var separacion = nomina.Percepciones.SeparacionIndemnizacion;
                            if (_IsSeparacionIndemnizacion && separacion != null && (percepcion.TipoPercepcion == "022" || percepcion.TipoPercepcion == "023" || percepcion.TipoPercepcion == "025"))
                            {
                                setValor("Nómina | Tipo Percepción", percepcion.TipoPercepcion);
                                setNumero("Nómina | TotalPagado", separacion.TotalPagado);
                                setValor("Nómina | NumAñosServicio", separacion.NumeroAnoServicio);
                                setNumero("Nómina | UltimoSueldoMensOrd", separacion.UltimoSueldoMensualOrdinario);
                                setNumero("Nómina | IngresoAcumulable", separacion.IngresoAcomulable);
                                setNumero("Nómina | IngresoNoAcumulable", separacion.IngresoNoAcoumulable);
                            }
                            // fila advances once per written row, inside the overtime loop, so the
                            // next row or the next group starts below.
                            fila++;
                        }
                    }
                }

                // Deductions write only type, key and concept. Like every group, each deduction
                // gets its own row and its own copy of the receipt columns.
                if (_IsDeduccion && nomina?.Deducciones?.DeduccionModel != null)
                {
                    foreach (var deduccion in nomina.Deducciones.DeduccionModel)
                    {
                        escribirComprobanteNomina(item, numero);
                        setValor("Nómina | Tipo", deduccion.TipoDeduccion);
                        setValor("Nómina | Clave", deduccion.Clave);
                        setValor("Nómina | Concepto", deduccion.Concepto);
                        fila++;
                    }
                }

                // Other payments fill both "Nómina | Tipo" and "Nómina | Tipo Otros Pagos" with
                // the same TipoOtroPago value, so either selected header shows it.
                if (_IsOtrosPago && nomina?.OtrosPagos != null)
                {
                    foreach (var otroPago in nomina.OtrosPagos)
                    {
                        escribirComprobanteNomina(item, numero);
                        setValor("Nómina | Tipo", otroPago.TipoOtroPago);
                        setValor("Nómina | Clave", otroPago.Clave);
                        setValor("Nómina | Concepto", otroPago.Concepto);
                        setValor("Nómina | Tipo Otros Pagos", otroPago.TipoOtroPago);
                        // Subsidy and balance-compensation columns need both their flag and their
                        // node. A missing node leaves those cells unwritten on this row.
                        if (_IsSubsidioAlEmpleo && otroPago.SubsidioAlEmpleo != null)
                        {
                            setNumero("Nómina | SubsidioCausado", otroPago.SubsidioAlEmpleo.SubsidioCausado);
                        }
                        if (_IsCompensacionSaldosAFavor && otroPago.CompensacionSaldosFavor != null)
                        {
                            setNumero("Nómina | SaldoAFavor", otroPago.CompensacionSaldosFavor.SaldoFavor);
                            setNumero("Nómina | RemanenteSalFav", otroPago.CompensacionSaldosFavor.RemanenteSaldoFavor);
                            setValor("Nómina | Año", otroPago.CompensacionSaldosFavor.Ano);
                        }
                        fila++;
                    }
                }

                // Disabilities put TipoIncapacidad under "Nómina | Clave", the same column the
                // other groups use for their key.
                if (_IsIncapacidad && nomina?.Incapacidades != null)
                {
                    foreach (var incapacidad in nomina.Incapacidades)
                    {
                        escribirComprobanteNomina(item, numero);
                        setValor("Nómina | DiasIncapacidad", incapacidad.DiasIncapacidad);
                        setValor("Nómina | Clave", incapacidad.TipoIncapacidad);
                        setNumero("Nómina | ImporteMonetario", incapacidad.ImporteMonetario);
                        fila++;
                    }
                }

                // Fallback for a receipt that wrote no detail, because all flags are off or all
                // lists are null or empty. Example: a receipt with two deductions and deductions
                // on writes two rows and skips this step. The same receipt with every flag off
                // writes only this one row.
                if (fila == filaInicial)
                {
                    escribirComprobanteNomina(item, numero);
                    fila++;
                }
                numero++;
            }
        }

        /// <summary>
        /// Number, invoice columns and payroll columns of one row of the receipt.
        /// </summary>
        private void escribirComprobanteNomina(ParametrosReporteNomina item, int numero)
        {
            // Writes on the current fila only and never moves it; the caller advances fila after
            // filling the detail columns.
            var comprobante = item.Comprobante;
            var nomina = item.Nomina12;
            // BGColor gets the row together with the receipt's status and type before any cell is
            // written. The number cell then gets white text over the header colour.
            BGColor(fila, comprobante?.Status, comprobante?.Tipo);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, 1, numero.ToString(), Color.White, RGB_COLOR_HEADER);

            setValor("UUID", comprobante?.UUID);
            setValor("NoCertificado", comprobante?.NumeroCertificado);
            setValor("NoCertificadoSAT", comprobante?.TimbreFiscal?.NumeroCertificadoSAT);
            setValor("Certificado", comprobante?.Certificado);
            setValor("Sello", comprobante?.Sello);
            setValor("Confirmación", comprobante?.Confirmacion);
            setValor("FacAtrAdquirente", comprobante?.Emisor?.FacAtrAdquirente);
            setValor("Folio", comprobante?.Folio);
            setValor("Fecha Emisión", comprobante?.Fecha);
            // The same issue date as fixed 24-hour text: for example, an issue time of 3:05 pm
            // shows as 15:05:00 after the day/month/year part.
            setValor("Fecha Emisión 24 Horas", comprobante?.Fecha.ToString("dd/MM/yyyy HH:mm:ss"));
            setValor("Fecha Timbrado", comprobante?.TimbreFiscal?.FechaTimbrado);
            setValor("Movimiento", comprobante?.Movimiento);
            setValor("Versión", comprobante?.Version);
            setValor("RFC Receptor", comprobante?.Receptor?.RFC);
            setValor("Razón Social Receptor", comprobante?.Receptor?.Nombre);
            // Catalogue codes such as regimen, CFDI use, export, payment method, payment form,
            // currency and receipt type go through the CFDIUtil converters instead of being
            // written as read.
            setValor("Régimen Fiscal Receptor", CFDIUtil.convertRegimenFiscalUtil(comprobante?.Receptor?.RegimenFiscalReceptor));
            setValor("Domicilio Fiscal Receptor", comprobante?.Receptor?.DomicilioFiscalReceptor);
            setValor("Uso CFDI Receptor", CFDIUtil.convertUsoCFDIUtil(comprobante?.Receptor?.UsoCFDI));
            setValor("RFC Emisor", comprobante?.Emisor?.RFC);
            setValor("Razón Social Emisor", comprobante?.Emisor?.Nombre);
            setValor("Régimen Fiscal Emisor", CFDIUtil.convertRegimenFiscalUtil(comprobante?.Emisor?.RegimenFiscal));
            setValor("Exportación", CFDIUtil.convertExportacionUtil(comprobante?.Exportacion));
            setValor("PACCertificador", comprobante?.PacCertificador);
            setValor("Estatus", comprobante?.Status);
            setValor("Tipo de Comprobante", CFDIUtil.convertTipoComprobante(comprobante?.TipoComprobante));
            setValor("Serie", comprobante?.Serie);
            setValor("Lugar Expedición", comprobante?.LugarExpedicion);
            setValor("Método de Pago", CFDIUtil.convertMetodoPago(comprobante?.MetodoPago));
            setValor("Forma de Pago", CFDIUtil.convertFormaPagoUtil(comprobante?.FormaPago));
            setValor("Moneda", CFDIUtil.convertMoneda(comprobante?.Moneda));
            setValor("Tipo de Cambio", comprobante?.TipoCambio);
            setValor("Descripción", comprobante?.Descripcion);
            // Amounts use setNumero so they land as numbers with NUMBER_FORMAT; text and codes use
            // setValor.
            setNumero("SubTotal", comprobante?.SubTotal);
            setValor("Motivo de Descuento", comprobante?.MotivoDescuento);
            setNumero("Descuento", comprobante?.Descuento);
            setNumero("Total", comprobante?.Total);
            setValor("Fecha Cancelación", FechaCancelacionUtil.verifcarFechaCancelacionToString(comprobante.FechaCancelacion));

            // From here on the values come from the payroll node. With no Nomina12, every value
            // passed below is null.
            setValor("Nómina | Tipo Nomina", nomina?.TipoNomina);
            setValor("Nómina | Fecha de Pago", nomina?.FechaPago);
            setValor("Nómina | Fecha Inicial de Pago", nomina?.FechaInicialPago);
            setValor("Nómina | Fecha Final de Pago", nomina?.FechaFinalPago);
            setValor("Nómina | Numero de Dias Pagados", nomina?.NumeroDiasPagados);
            setNumero("Nómina | Total de Percepciones", nomina?.TotalPercepciones);
            setNumero("Nómina | Total de Deducciones", nomina?.TotalDeducciones);
            setNumero("Nómina | Total de Otros Pagos", nomina?.TotalOtrosPagos);
            setValor("Nómina | Origen Recurso (Emisor)", nomina?.Emisor?.EntidadSNCFModel?.OrigenRecurso);
            setValor("Nómina | Curp (Emisor)", nomina?.Emisor?.Curp);
            setValor("Nómina | Registro Patronal (Emisor)", nomina?.Emisor?.RegistroPatronal);
            setValor("Nómina | RFC Patron Origen (Emisor)", nomina?.Emisor?.RFCPatronOrigen);
            setValor("Nómina | Curp (Receptor)", nomina?.Receptor?.CURP);
            setValor("Nómina | NumSeguridadSocial (Receptor)", nomina?.Receptor?.NumeroSeguridadSocial);
            setValor("Nómina | FechaInicioRelLaboral (Receptor)", nomina?.Receptor?.FechaInicioRelacionLaboral);
            setValor("Nómina | Antigüedad (Receptor)", nomina?.Receptor?.Antiguedad);
            setValor("Nómina | TipoContrato (Receptor)", nomina?.Receptor?.TipoContracto);
            setValor("Nómina | Sindicalizado (Receptor)", nomina?.Receptor?.Sindicalizado);
            setValor("Nómina | TipoJornada (Receptor)", nomina?.Receptor?.TipoJornada);
            setValor("Nómina | TipoRegimen (Receptor)", nomina?.Receptor?.TipoRegimen);
            setValor("Nómina | NumEmpleado (Receptor)", nomina?.Receptor?.NumeroEmpleado);
            setValor("Nómina | Departamento (Receptor)", nomina?.Receptor?.Departamento);
            setValor("Nómina | Puesto (Receptor)", nomina?.Receptor?.Puesto);
            setValor("Nómina | RiesgoPuesto (Receptor)", nomina?.Receptor?.RiesgoPuesto);
            setValor("Nómina | PeriodicidadPago (Receptor)", nomina?.Receptor?.PeriodicidadPago);
            setValor("Nómina | Banco (Receptor)", nomina?.Receptor?.Banco);
            setValor("Nómina | CuentaBancaria (Receptor)", nomina?.Receptor?.CuentaBancario);
            setNumero("Nómina | SalarioBaseCotApor (Receptor)", nomina?.Receptor?.SalarioBaseCoutaAportacion);
            setNumero("Nómina | SalarioDiarioIntegrado (Receptor)", nomina?.Receptor?.SalarioDiarioIntegrado);
            setValor("Nómina | ClaveEntFed (Receptor)", nomina?.Receptor?.ClaveEntidadFederativa);
        }

        /// <summary>
        /// Writes the value under its header when the header was selected; the first occurrence of
        /// a repeated name wins, as in the other levels.
        /// </summary>
        private void setValor(string columna, object valor)
        {
            // ContainsValue checks the header names, not the keys. Example: with Values UUID,
            // Folio, Total and columna Folio, IndexOf gives 1 and the value goes to column 3,
            // because column 1 holds the receipt number.
            if (DictListaColulumnas.ContainsValue(columna))
            {
                // Values is copied to a new array on every call, so each cell scans all the
                // selected headers.
                int indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), columna);
                _workbookManager.setCellValueBorder(fila, 2 + indexColumn, valor);
            }
        }

        /// <summary>
        /// Same column lookup as setValor, but it writes through the number setter and then sets
        /// NUMBER_FORMAT on that cell.
        /// </summary>
        private void setNumero(string columna, object valor)
        {
            if (DictListaColulumnas.ContainsValue(columna))
            {
                int indexColumn = Array.IndexOf(DictListaColulumnas.Values.ToArray(), columna);
                _workbookManager.setCellValueBorderNumber(fila, 2 + indexColumn, valor);
                // The format is applied after the value, to the same row and column, through the
                // worksheet the manager exposes.
                _workbookManager.getWorksheet().Cells[fila, 2 + indexColumn].Style.Numberformat.Format = NUMBER_FORMAT;
            }
        }
    }
}
