/*
 * Writes a metadata report into one Excel worksheet through an IReporteadorEPPlus manager. create
 * styles row 1 and writes fifteen headers, then sorts the records newest first and writes one row
 * per record from row 2. Last, it lists six totals below the final record. The field fila is the
 * row cursor shared by createBody and importesTotalesFinal, and the _total fields grow as rows are
 * written, so the totals are complete only after createBody has gone through every record. save
 * writes the file and has to come before Dispose, which releases the workbook manager.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.Reportes.Metadatos.XLSX
{
    public class ReporteMetadatosAmbos : IReporterMetadatos
    {
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Holds the records from the last create call; createBody replaces it with a copy sorted
        /// by emission date.
        /// </summary>
        private List<ParametrosReporteMetadatos> _body;
        public List<string> _headers { get; }
        /// <summary>
        /// Running sums filled by totales, one call per record; they start at zero and nothing here
        /// resets them, so they cover every record this instance writes.
        /// </summary>
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalTraslados = 0;
        /// <summary>
        /// Only ingresos minus egresos; nominas, traslados and cancelados never enter this figure.
        /// </summary>
        private double _totalFinal = 0;
        /// <summary>
        /// Next free worksheet row. Row 1 holds the headers, so data starts at 2, and after
        /// createBody the value is one past the last record row.
        /// </summary>
        int fila = 2;
        readonly Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        public ReporteMetadatosAmbos(IReporteadorEPPlus workBookManager = null)
        {
            // When no manager is given, a new ExcelPackageManager is created; callers can pass
            // their own implementation instead.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Exceptions are logged and rethrown, so the caller does not go on to save a partial or
        /// empty sheet.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosReporteMetadatos;
                // init runs before any getWorksheet call, so the styling below applies to the
                // sheet named here.
                _workbookManager.init("Reporte metadatos");
                LoggerService.LogInfo("Iniciando el reporte de metadatos");
                // Row 1 is styled as a whole before the headers are written, giving white 12-point
                // text on dark grey across the full row.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                creteHeaders();
                createBody();
                // Totals come after the body because they read the sums and the row cursor that
                // createBody leaves behind.
                importesTotalesFinal(fila);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en el reporte de metadatos | {e.Message}");
                throw;
            }
            return this;
        }

        /// <summary>
        /// Writes the fifteen header cells from left to right. Each format call sets width and
        /// alignment on the column about to receive a header, then col is taken from
        /// setCellValueHeader's return value. The order must match createBody's column order, or
        /// values land under the wrong titles.
        /// </summary>
        private void creteHeaders()
        {

            var col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.Gray);
            col = _workbookManager.setCellValueHeader(col, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "UUID");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Emisión");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 35, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Certificado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Emisor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "RFC Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 45, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social Receptor");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 25, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "PACCertificador");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 20, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Tipo de Comprobante");

            // Importe is the only column given a number format, which matches
            // setCellValueBorderNumber in createBody.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(col, 25, ExcelHorizontalAlignment.Right);
            col = _workbookManager.setCellValueHeader(col, "Importe");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Fecha Cancelación");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "Motivo");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Center);
            col = _workbookManager.setCellValueHeader(col, "UUID Sustitición");
        }

        private void createBody()
        {
            var col = 1;
            var number = 1;
            var numberReport = 0;
            var currentRegisterPos = 0;
            var tam = 0;
            tam = _body.Count();
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte de metadatos  total: {tam}");
            // Rows are written newest emission date first, so N° numbers the sorted order and not
            // the input order. The sort reads Metadatos.FechaEmision with no null check, so each
            // record is expected to carry Metadatos.
            _body = _body.OrderByDescending(x => x.Metadatos.FechaEmision).ToList();
            foreach (var model in _body)
            {
                col = 1;
                // The row fill chosen from status and tipo is set before the cells are written;
                // the numbering cell then overrides it with white on dark grey.
                BGColor(fila, model.Metadatos?.Status, model.Metadatos?.Tipo);
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, $"{(number)}", Color.White, RGB_COLOR_HEADER);
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.UUID);
                col++;
                _workbookManager.setCellValueBorder(fila, col, DatetimeUtils.dateFormatMXNullToDateTime(model.Metadatos?.FechaEmision));
                col++;
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(model.Metadatos?.FechaCertificacion));
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.RFCEmisor);
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.RazonSocialEmisor);
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.RFCReceptor);
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.RazonSocialReceptor);
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.PACCertificador);
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.Status);
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertTipoComprobante(model.Metadatos?.Tipo));
                col++;
                _workbookManager.setCellValueBorderNumber(fila, col, model.Metadatos.Total);
                col++;
                _workbookManager.setCellValueBorder(fila, col, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(model.Metadatos?.FechaCancelacion));
                col++;
                _workbookManager.setCellValueBorder(fila, col, CFDIUtil.convertMotivoUtil(model.Metadatos?.Motivo));
                col++;
                _workbookManager.setCellValueBorder(fila, col, model.Metadatos?.UUIDSutitucion);
                col++;

                // The raw status and tipo are passed on, because totales does its own normalising.
                totales(model.Metadatos?.Status, model.Metadatos?.Tipo, model.Metadatos.Total);
                fila++;
                number++;
                // currentRegisterPos is checked before it grows. The first progress line therefore
                // appears on the 52nd record, reporting 51, and after that every 51 records, since
                // the counter is reset to 0 and at once raised to 1.
                if (currentRegisterPos > 50)
                {
                    LoggerService.LogInfo($"total: {numberReport} - {tam}");
                    currentRegisterPos = 0;
                }
                currentRegisterPos++;
                numberReport++;

            }
            LoggerService.LogInfo("Se termino de generar el reporte de metadatos");
        }

        /// <summary>
        /// Adds one amount to the sums. A blank or null status counts as sin_estatus and is treated
        /// like vigente, and both strings are lowercased, so case does not matter. For those
        /// records only the tipos ingreso, egreso, nomina and traslado add to a sum. Cancelado adds
        /// to _totalCancelados whatever the tipo, and any other status is ignored.
        /// </summary>
        private void totales(string status, string tipoComprobante, double importe)
        {
            if (String.IsNullOrWhiteSpace(status))
            {
                status = "sin_estatus";
            }
            if (String.IsNullOrWhiteSpace(tipoComprobante))
            {
                tipoComprobante = "";
            }
            status = status.ToLower();
            tipoComprobante = tipoComprobante.ToLower();
            if (status == "vigente" || status == "sin_estatus")
            {
                if (tipoComprobante == "ingreso")
                {
                    _totalIngresos += importe;
                }
                if (tipoComprobante == "egreso")
                {
                    _totalEgresos += importe;
                }
                if (tipoComprobante == "nomina")
                {
                    _totalNominas += importe;
                }
                if (tipoComprobante == "traslado")
                {
                    _totalTraslados += importe;
                }
            }
            else if (status == "cancelado")
            {
                _totalCancelados += importe;
            }
            // Recomputed on every call. Example: vigente ingreso 100, vigente egreso 30 and
            // cancelado ingreso 50 give ingresos 100, egresos 30, cancelados 50 and final 70.
            _totalFinal = _totalIngresos - _totalEgresos;
        }

        /// <summary>
        /// Writes six label and amount pairs, labels in column 3 and amounts in column 4, starting
        /// two rows below the cursor it receives. With three records in rows 2 to 4, fila is 5 and
        /// the totals fill rows 7 to 12.
        /// </summary>
        private void importesTotalesFinal(int filaa)
        {
            // This local shadows the field, so the shared cursor stays where createBody left it.
            int fila = filaa + 2;
            int col = 3;
            Color colorFondoImportes = Color.FromArgb(226, 219, 218);

            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, "TOTAL INGRESOS :", Color.Black, colorFondoImportes);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalIngresos, Color.Black, colorFondoImportes);
            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, "TOTAL EGRESOS :", Color.Black, colorFondoImportes);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalEgresos, Color.Black, colorFondoImportes);
            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, "TOTAL NOMINAS :", Color.Black, colorFondoImportes);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalNominas, Color.Black, colorFondoImportes);
            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, "TOTAL TRASLADOS :", Color.Black, colorFondoImportes);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalTraslados, Color.Black, colorFondoImportes);
            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, "TOTAL CANCELADOS :", Color.Black, colorFondoImportes);
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalCancelados, Color.Black, colorFondoImportes);
            fila++;
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(fila, col, "TOTAL FINAL :", Color.Black, Color.FromArgb(209, 104, 226));
            _workbookManager.setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(fila, 4, _totalFinal, Color.Black, Color.FromArgb(209, 104, 226));
            fila++;
        }


        /// <summary>
        /// Fills the whole row with a colour that XColorExcelPackageUtils picks from status or
        /// tipo; either one may arrive as null.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            var color = XColorExcelPackageUtils.BGColorStatusOrTipoReport(status, tipo);

            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }
        /// <summary>
        /// Drops the records and disposes the workbook manager, even one supplied to the
        /// constructor, so that manager cannot be used afterwards. save has to come first. _body is
        /// dereferenced here, so create must have set it.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();                  // Esperar a que se liberen todos los objetos no administrados
            GC.Collect(2);
        }

        /// <summary>
        /// Save errors are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // This line is reached only after save returns, so a failed save is never logged
                // as saving.
                LoggerService.LogInfo($"Guardando el reporte: {path}");
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en guardar el reporte metadatos| {e.Message}");
                throw;
            }
            return this;
        }
    }
}
