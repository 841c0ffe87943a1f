/*
 * Writes the data rows of a spreadsheet report of invoice concepts through four methods that
 * differ only in which sequence field they read, each producing the same 25 columns per item. Each
 * method sorts its sequence by comprobante date, newest first, then walks it and writes cells
 * through _workbookManager at row fila and at column numbers counted up from 1. The row cursor
 * fila and the band colour BGcOLOR are fields shared by all four methods and the rest of the
 * class. So each body starts from wherever the previous writer left fila, and the colour
 * alternation carries over from one call to the next. Tax, base and subtotal columns are derived
 * per item from its transferred taxes, and progress is logged in batches while rows are written.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias.CFDI;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Utils;
using Sylvan.Data.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public partial class ReporteConceptosCuentaTerceroClaveV33 : IReporter, IDisposable
    {
        #region Body
        /// <summary>
        /// Writes one row per entry of _body84131517, beginning one row below fila; on return fila
        /// points at the first row past the last one written. An empty sequence writes no rows, but
        /// it still advances fila by one and logs a total of 0.
        /// </summary>
        private void createBody84131517()
        {
            // Moves past the row fila points at before the first data row; each written row
            // advances fila again at the end of the loop body.
            fila++;
            int i_concepto = 1;
            int r_comprobante = 1;
            int i_background = 0;
            string uuidAnt = "";
            int count_ = 0;
            #region progress
            int totalCount = 0;
            int parcial = 0;

            // The total only feeds the progress log lines, and it is read before the field is
            // replaced by its sorted form.
            totalCount = _body84131517.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount, TipoLog.LOG_CONSOLE);
            #endregion

            // Reassigns the field itself, so later readers of _body84131517 see it ordered by
            // Fecha descending. LINQ ordering is stable, so items with equal Fecha keep their
            // input order; rows sharing a UUID stay together only when this sort leaves them
            // adjacent.
            _body84131517 = _body84131517.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body84131517)
            {
                // A UUID differing from the previous row's starts a new colour band, so a UUID
                // that reappears after another one gets a band of its own again.
                if (uuidAnt != item.Comprobante.UUID)
                {
                    uuidAnt = item.Comprobante.UUID;
                    i_background++;
                    // Toggles between the two colours: the field becomes (255, 237, 215) only when
                    // it already holds (192, 211, 255), otherwise (192, 211, 255). Because BGcOLOR
                    // is a field, the first band here continues the alternation left by any
                    // earlier body.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Called for every item, not only on a UUID change, with the row number and the
                // comprobante's Status and Tipo, before any cell of the row is written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                // Column index restarts at 1 for every row; each write is followed by an
                // increment, so the columns run from UUID at 1 to the TUA value at 25 in the order
                // written.
                i_concepto = 1;
                //UUID
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.UUID);
                i_concepto++;

                //FECHA
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                i_concepto++;

                //FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                i_concepto++;

                //ESTATUS
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                i_concepto++;

                //TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                i_concepto++;

                //SERIE
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Serie);
                i_concepto++;

                //FOLIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Folio);
                i_concepto++;

                //MONEDA
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                i_concepto++;

                //TIPO CAMBIO
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                i_concepto++;

                //CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveProductoServicio);
                i_concepto++;

                //DESCRIPCION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Descripcion);
                i_concepto++;

                //RFC PROVEEDOR (este es del nodo cuenta terceros) NO SE CONFUNDA CON EL RFC DE LOS CABS
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.PorCuentaTerceroModel?.RFC);
                i_concepto++;

                //CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveUnidad);
                i_concepto++;

                //UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Unidad);
                i_concepto++;

                //CANTIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Cantidad);
                i_concepto++;

                //NUMERO IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.NumeroIdentificacion);
                i_concepto++;

                //VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.ValorUnitario);
                i_concepto++;

                //IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.Importe);
                i_concepto++;

                // tasaDescripcion and tasa are constants for every row: the sheet always shows IVA
                // at 0.16, whatever rates the transferred taxes carry.
                double tax = 0;
                string tasaDescripcion = "IVA";
                double tasa = 0.16;
                double base1 = 0;
                double subtotal = 0;
                double? importe = item.Concepto?.Importe;

                // With no traslado list, tax and base both stay 0. An empty list also gives 0 for
                // both, since 0 / 0.16 is 0.
                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> auxTraslados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (auxTraslados.Count() > 0)
                    {
                        foreach (var traslado in auxTraslados)
                        {
                            // Exempt entries are skipped regardless of case and surrounding
                            // spaces, so "Exento" and " EXENTO " are both left out; a null
                            // TipoFactor would make Trim throw. Example: entries of 16.00 with
                            // TipoFactor Tasa and 5.00 with Exento give tax 16.00.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                tax += traslado.Importe;
                            }
                        }
                    }
                    // Base is back-computed from the summed tax at the fixed 0.16 rate, not read
                    // from the traslados: tax 16.00 gives 16.00 / 0.16 = 100.00.
                    base1 = tax / tasa;
                }
                // A missing Concepto or Importe counts as 0. For example, tax
                // 16.00 plus importe 100.00 gives subtotal 116.00.
                subtotal = tax + importe.GetValueOrDefault();

                //IMPUESTOS
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tax);
                i_concepto++;

                //TIPO IMPUESTO FACTOR
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasaDescripcion);
                i_concepto++;

                //IMPUESTO TASA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasa);
                i_concepto++;
                //BASE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, base1);
                i_concepto++;
                //SUBTOTAL
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, subtotal);
                i_concepto++;
                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, "TUA");
                i_concepto++;

                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item?.AerolineaModel?.TUA);
                i_concepto++;

                // After the last item, fila is one past the final written row, which is where the
                // next writer of the sheet continues.
                fila++;
                r_comprobante++;


                // parcial is checked before it is incremented, so the first progress line comes on
                // the 52nd item with count_ = 51. After the reset, the next lines come on the
                // 103rd, 154th and later items, every 51 items.
                if (parcial > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + count_ + " - " + totalCount);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + count_ + " - " + totalCount, TipoLog.LOG_CONSOLE);
                    parcial = 0;
                }
                parcial++;
                count_++;
            }
            // Logged once after the loop, also when the sequence was empty.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Same columns and calculations as createBody84131517 but reading _body90121500; it
        /// continues from the fila and BGcOLOR values left by whatever ran before it.
        /// </summary>
        private void createBody90121500()
        {
            // When called right after another of these bodies, which leaves fila on the first free
            // row, this increment leaves one empty row between the two bodies.
            fila++;
            int i_concepto = 1;
            int r_comprobante = 1;
            int i_background = 0;
            string uuidAnt = "";
            int count_ = 0;
            #region progress
            int totalCount = 0;
            int parcial = 0;

            totalCount = _body90121500.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount, TipoLog.LOG_CONSOLE);
            #endregion

            // OrderByDescending is deferred, so the sort actually runs when the foreach below
            // starts enumerating the reassigned field.
            _body90121500 = _body90121500.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body90121500)
            {
                // Bands alternate per UUID change: a run of UUIDs A, A, B, A gets the colours
                // first, first, second, first.
                if (uuidAnt != item.Comprobante.UUID)
                {
                    uuidAnt = item.Comprobante.UUID;
                    i_background++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Row-level call made before the cells, as in the other bodies, with this row's
                // Status and Tipo.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                i_concepto = 1;
                //UUID
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.UUID);
                i_concepto++;

                //FECHA
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                i_concepto++;

                //FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                i_concepto++;

                //ESTATUS
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                i_concepto++;

                //TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                i_concepto++;

                //SERIE
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Serie);
                i_concepto++;

                //FOLIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Folio);
                i_concepto++;

                //MONEDA
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                i_concepto++;

                //TIPO CAMBIO
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                i_concepto++;

                //CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveProductoServicio);
                i_concepto++;

                //DESCRIPCION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Descripcion);
                i_concepto++;

                //RFC PROVEEDOR (este es del nodo cuenta terceros) NO SE CONFUNDA CON EL RFC DE LOS CABS
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.PorCuentaTerceroModel?.RFC);
                i_concepto++;

                //CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveUnidad);
                i_concepto++;

                //UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Unidad);
                i_concepto++;

                //CANTIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Cantidad);
                i_concepto++;

                //NUMERO IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.NumeroIdentificacion);
                i_concepto++;

                //VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.ValorUnitario);
                i_concepto++;

                //IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.Importe);
                i_concepto++;



                // Recomputed per row: the IVA label and 0.16 rate are fixed, while tax, base and
                // subtotal depend only on this item's Concepto.
                double tax = 0;
                string tasaDescripcion = "IVA";
                double tasa = 0.16;
                double base1 = 0;
                double subtotal = 0;
                double? importe = item.Concepto?.Importe;

                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> auxTraslados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (auxTraslados.Count() > 0)
                    {
                        foreach (var traslado in auxTraslados)
                        {
                            // Example: entries Tasa 32.00 and Exento 3.00 give tax 32.00, because
                            // the exempt amount is not added.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                tax += traslado.Importe;
                            }
                        }
                    }
                    // Runs only when the list exists: tax 32.00 yields base 32.00 / 0.16 = 200.00.
                    base1 = tax / tasa;
                }
                // A missing Concepto or Importe counts as 0. For example, 32.00 + 200.00 gives 232.00.
                subtotal = tax + importe.GetValueOrDefault();

                //IMPUESTOS
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tax);
                i_concepto++;

                //TIPO IMPUESTO FACTOR
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasaDescripcion);
                i_concepto++;

                //IMPUESTO TASA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasa);
                i_concepto++;
                //BASE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, base1);
                i_concepto++;
                //SUBTOTAL
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, subtotal);
                i_concepto++;

                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, "TUA");
                i_concepto++;

                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item?.AerolineaModel?.TUA);
                i_concepto++;

                // Moves to the next free row, so the next item or the next body writes below this
                // one.
                fila++;
                r_comprobante++;


                // For a body of 120 items, progress lines appear on items 52 and 103, reporting 51
                // and 102 processed out of 120.
                if (parcial > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + count_ + " - " + totalCount);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + count_ + " - " + totalCount, TipoLog.LOG_CONSOLE);
                    parcial = 0;
                }
                parcial++;
                count_++;
            }
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        /// <summary>
        /// Writes the rows of _body78101604 with the same 25 columns and the same tax, base and
        /// subtotal rules as the other three bodies, so a column change made to one body leaves the
        /// bodies' layouts different unless it is repeated in all of them.
        /// </summary>
        private void createBody78101604()
        {
            // Skips the row fila points at on entry before writing the first item of this body.
            fila++;
            int i_concepto = 1;
            int r_comprobante = 1;
            int i_background = 0;
            string uuidAnt = "";
            int count_ = 0;
            #region progress
            int totalCount = 0;
            int parcial = 0;

            // Counted before sorting and used only for the log lines below.
            totalCount = _body78101604.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount, TipoLog.LOG_CONSOLE);
            #endregion

            // The sorted sequence replaces the field, so the loop and any later reader see newest
            // Fecha first.
            _body78101604 = _body78101604.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body78101604)
            {
                if (uuidAnt != item.Comprobante.UUID)
                {
                    uuidAnt = item.Comprobante.UUID;
                    i_background++;
                    // Flips the shared band colour only when a new UUID begins, so all consecutive
                    // concepts of one comprobante share a background.
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                // Column numbering starts over at 1, keeping every row aligned with the same 25
                // columns.
                i_concepto = 1;
                //UUID
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.UUID);
                i_concepto++;

                //FECHA
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                i_concepto++;

                //FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                i_concepto++;

                //ESTATUS
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                i_concepto++;

                //TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                i_concepto++;

                //SERIE
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Serie);
                i_concepto++;

                //FOLIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Folio);
                i_concepto++;

                //MONEDA
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                i_concepto++;

                //TIPO CAMBIO
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                i_concepto++;

                //CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveProductoServicio);
                i_concepto++;

                //DESCRIPCION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Descripcion);
                i_concepto++;

                //RFC PROVEEDOR (este es del nodo cuenta terceros) NO SE CONFUNDA CON EL RFC DE LOS CABS
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.PorCuentaTerceroModel?.RFC);
                i_concepto++;

                //CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveUnidad);
                i_concepto++;

                //UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Unidad);
                i_concepto++;

                //CANTIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Cantidad);
                i_concepto++;

                //NUMERO IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.NumeroIdentificacion);
                i_concepto++;

                //VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.ValorUnitario);
                i_concepto++;

                //IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.Importe);
                i_concepto++;

                double tax = 0;
                string tasaDescripcion = "IVA";
                double tasa = 0.16;
                double base1 = 0;
                double subtotal = 0;
                // importe is only used for the subtotal; the IMPORTE cell above reads
                // Concepto?.Importe directly.
                double? importe = item.Concepto?.Importe;

                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> auxTraslados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (auxTraslados.Count() > 0)
                    {
                        foreach (var traslado in auxTraslados)
                        {
                            // Example: a single Tasa entry of 8.00 gives tax 8.00, while an Exento
                            // entry of any amount adds nothing.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                tax += traslado.Importe;
                            }
                        }
                    }
                    // Tax 8.00 gives base 8.00 / 0.16 = 50.00.
                    base1 = tax / tasa;
                }
                // A missing Concepto or Importe counts as 0. For example, 8.00 + 50.00 gives a subtotal
                // of 58.00.
                subtotal = tax + importe.GetValueOrDefault();

                //IMPUESTOS
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tax);
                i_concepto++;

                //TIPO IMPUESTO FACTOR
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasaDescripcion);
                i_concepto++;

                //IMPUESTO TASA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasa);
                i_concepto++;
                //BASE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, base1);
                i_concepto++;
                //SUBTOTAL
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, subtotal);
                i_concepto++;

                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, "TUA");
                i_concepto++;

                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item?.AerolineaModel?.TUA);
                i_concepto++;

                // One row per item: after n items fila has moved n rows beyond the first data row.
                fila++;
                r_comprobante++;


                // Logs on the 52nd item and then every 51 items, reporting count_, the items
                // already processed, against the total.
                if (parcial > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + count_ + " - " + totalCount);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + count_ + " - " + totalCount, TipoLog.LOG_CONSOLE);
                    parcial = 0;
                }
                parcial++;
                count_++;
            }
            // Final log line, written once after the loop ends.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        
        /// <summary>
        /// Writes the rows of _body93151507 following the same steps as the other bodies: sort by
        /// date, band per UUID, 25 columns per row, and batched progress logging.
        /// </summary>
        private void createBody93151507()
        {
            // Leaves the row at fila untouched and starts one below it.
            fila++;
            int i_concepto = 1;
            int r_comprobante = 1;
            int i_background = 0;
            string uuidAnt = "";
            int count_ = 0;
            #region progress
            int totalCount = 0;
            int parcial = 0;

            // Total for the progress messages, taken before the reorder.
            totalCount = _body93151507.Count();
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount);
            LoggerService.LogInfo("Reporte de conceptos | clave 78111502 | " + totalCount, TipoLog.LOG_CONSOLE);
            #endregion

            // Newest comprobante first; equal dates keep their input order.
            _body93151507 = _body93151507.OrderByDescending(x => x.Comprobante.Fecha);
            foreach (var item in _body93151507)
            {
                // Compares with the previous row's UUID only, not with every UUID seen, so the
                // banding depends on the sorted order.
                if (uuidAnt != item.Comprobante.UUID)
                {
                    uuidAnt = item.Comprobante.UUID;
                    i_background++;
                    if (BGcOLOR == Color.FromArgb(192, 211, 255))
                    {
                        BGcOLOR = Color.FromArgb(255, 237, 215);
                    }
                    else
                    {
                        BGcOLOR = Color.FromArgb(192, 211, 255);
                    }
                }
                // Row-level call with Status and Tipo, made for every item before its cells are
                // written.
                BGColor(fila, item.Comprobante.Status, item.Comprobante.Tipo);
                i_concepto = 1;
                //UUID
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.UUID);
                i_concepto++;

                //FECHA
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                i_concepto++;

                //FECHA TIMBRADO
                _workbookManager.setCellValueBorder(fila, i_concepto, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.TimbreFiscal.FechaTimbrado));
                i_concepto++;

                //ESTATUS
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, item.Comprobante.Status, Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Status, true));
                i_concepto++;

                //TIPO COMPROBANTE
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, i_concepto, CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante), Color.Black, XColorExcelPackageUtils.BGColorStatus(item.Comprobante.Tipo, true));
                i_concepto++;

                //SERIE
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Serie);
                i_concepto++;

                //FOLIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Comprobante.Folio);
                i_concepto++;

                //MONEDA
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.Moneda));
                i_concepto++;

                //TIPO CAMBIO
                _workbookManager.setCellValueBorder(fila, i_concepto, CFDIUtil.convertMoneda(item.Comprobante.TipoCambio));
                i_concepto++;

                //CLAVE PRODUCTO SERVICIO
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveProductoServicio);
                i_concepto++;

                //DESCRIPCION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Descripcion);
                i_concepto++;

                //RFC PROVEEDOR (este es del nodo cuenta terceros) NO SE CONFUNDA CON EL RFC DE LOS CABS
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.PorCuentaTerceroModel?.RFC);
                i_concepto++;

                //CLAVE UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.ClaveUnidad);
                i_concepto++;

                //UNIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Unidad);
                i_concepto++;

                //CANTIDAD
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.Cantidad);
                i_concepto++;

                //NUMERO IDENTIFICACION
                _workbookManager.setCellValueBorder(fila, i_concepto, item.Concepto?.NumeroIdentificacion);
                i_concepto++;

                //VALOR UNITARIO
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.ValorUnitario);
                i_concepto++;

                //IMPORTE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item.Concepto?.Importe);
                i_concepto++;

                double tax = 0;
                string tasaDescripcion = "IVA";
                double tasa = 0.16;
                double base1 = 0;
                double subtotal = 0;
                // Nullable because Concepto or its Importe may be absent; the subtotal below
                // treats that as 0.
                double? importe = item.Concepto?.Importe;

                if (item.Concepto?.ConceptoImpuestosTrasladados != null)
                {
                    IList<ConceptoImpuestoTrasladadoModel> auxTraslados = item.Concepto.ConceptoImpuestosTrasladados;
                    if (auxTraslados.Count() > 0)
                    {
                        foreach (var traslado in auxTraslados)
                        {
                            // Only non-exempt transferred taxes count: entries Tasa 4.80 and
                            // Exento 1.00 give tax 4.80.
                            if (traslado.TipoFactor.Trim().ToLower() != "exento")
                            {
                                tax += traslado.Importe;
                            }
                        }
                    }
                    // Tax 4.80 gives base 4.80 / 0.16 = 30.00, the same importe used in the
                    // subtotal example below.
                    base1 = tax / tasa;
                }
                // A missing Concepto or Importe counts as 0. For example, 4.80 + 30.00 gives 34.80.
                subtotal = tax + importe.GetValueOrDefault();

                //IMPUESTOS
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tax);
                i_concepto++;

                //TIPO IMPUESTO FACTOR
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasaDescripcion);
                i_concepto++;

                //IMPUESTO TASA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, tasa);
                i_concepto++;
                //BASE
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, base1);
                i_concepto++;
                //SUBTOTAL
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, subtotal);
                i_concepto++;

                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, "TUA");
                i_concepto++;

                //TUA
                _workbookManager.setCellValueBorderNumber(fila, i_concepto, item?.AerolineaModel?.TUA);
                i_concepto++;

                // Leaves fila on the first free row once the last item is written.
                fila++;
                r_comprobante++;


                // parcial is compared before its increment, so a body of 60 items logs progress
                // once, on item 52 with count_ = 51.
                if (parcial > 50)
                {
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 |  - total: " + count_ + " - " + totalCount);
                    LoggerService.LogInfo("Generando el reporte | clave 78111502 | " + Environment.NewLine + "total: " + count_ + " - " + totalCount, TipoLog.LOG_CONSOLE);
                    parcial = 0;
                }
                parcial++;
                count_++;
            }
            // Logged once at the end, whether or not any rows were written.
            LoggerService.LogInfo("Se termino de generar el reporte de conceptos terceros de la versión 3.3");
        }
        #endregion
    }
}
