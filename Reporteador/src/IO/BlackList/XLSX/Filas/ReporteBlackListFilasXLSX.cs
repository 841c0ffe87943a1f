/*
 * Builds an Excel worksheet report of blacklisted taxpayers through an injected IReporteadorEPPlus
 * workbook manager. create stores the input list and prepares the sheet. It then writes three
 * header rows (rows 1, 3 and 5), one each for credits, not-located notices and nonexistent
 * operations, followed by one body row per taxpayer from row 6. Body writing shares two cursors,
 * _fila and _columna, which the per-group helpers advance cell by cell, so the order of the helper
 * calls fixes the column layout. save writes the file afterwards, and Dispose releases the data
 * and the manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.BlackList;
using Common.src.Utilerias;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.BlackList.XLSX.Filas
{
    /// <summary>
    /// Writes one worksheet row per blacklisted taxpayer. Columns 1 to 6 hold the taxpayer fields.
    /// They are followed by repeated blocks for credits (4 cells each), not-located notices (5
    /// cells each) and nonexistent operations (17 cells each). Every group is padded to the largest
    /// count found in the body, so a given group starts at the same column on every row.
    /// </summary>
    public class ReporteBlackListFilasXLSX : IReporter
    {
        /// <summary>
        /// Every sheet operation in this class goes through this manager, which is either the one
        /// given to the constructor or a new ExcelPackageManager.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Taxpayer entries taken from the builder in create. createBody walks them in list order,
        /// so the sheet's row order and its N° numbering follow this list.
        /// </summary>
        private List<ParametrosBlackList> _body;
        /// <summary>
        /// Dark color used for the row-level fill of header row 1 and as the background of each
        /// row-number cell in the body.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Shared column cursor. createBody resets it to 1 for each row, and every body helper
        /// writes at it and advances it by one per cell, so a helper's first cell lands where the
        /// previous helper stopped.
        /// </summary>
        private int _columna = 1;
        /// <summary>
        /// Body rows start directly under the last header row; createBody moves _fila there.
        /// </summary>
        private int _fila = 2;
        /// <summary>
        /// Current header row. It starts at 1, and each of the two later header methods adds 2,
        /// leaving 5 when headers finish; createBody reads that final value to place the first body
        /// row.
        /// </summary>
        private int _filaHeaders = 1;
        /// <summary>
        /// These three maxima are filled by createBody before its row loop and are read by the body
        /// helpers to decide how many padding blocks a row needs. They stay 0 until createBody
        /// runs.
        /// </summary>
        private int countMaxCreditos = 0;
        private int countMaxLocalizaciones = 0;
        private int countMaxOperaciones = 0;
        /// <summary>
        /// A null argument falls back to a new ExcelPackageManager, so callers can pass in another
        /// IReporteadorEPPlus implementation instead.
        /// </summary>
        public ReporteBlackListFilasXLSX(IReporteadorEPPlus workBookManager = null)
        {
            this._workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Initializes the worksheet, styles row 1 and writes the three header rows. Any exception
        /// is logged and rethrown, so no later save writes a partly built workbook.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosBlackLists;

                // init runs before any getWorksheet or cell-setter call below, since all the
                // styling and writing that follows goes through the manager.
                _workbookManager.init("Contribuyentes en la lista negra");
                LoggerService.LogInfo("Iniciando el reporte de la blacklist en xlsx");
                LoggerService.LogInfo("Iniciando el reporte de la blacklist en xlsx", TipoLog.LOG_INFO);
                // Row-level style for row 1 only: a solid fill in RGB_COLOR_HEADER with a white
                // 12-point font under the credit header titles. Header rows 3 and 5 get no row
                // fill here.
                _workbookManager.getWorksheet().Row( 1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row( 1).Style.Fill.BackgroundColor.SetColor( RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row( 1).Style.Font.Color.SetColor( Color.White);
                _workbookManager.getWorksheet().Row( 1).Style.Font.Size = 12.0F;

                // Headers must come before the body. createBody places its first row at
                // _filaHeaders + 1, and _filaHeaders only reaches 5 after all three header methods
                // have run; calling createBody first would start the body at row 2.
                creteHeaders();
                createBody();
            }
            catch (Exception ex)
            {
                // Only the message is logged. The bare throw keeps the original exception and its
                // stack trace for the caller.
                LoggerService.LogError("Error en el reporte de la BlackList | " + ex.Message);
                throw;
            }

            // Returns the same instance so that save can be chained after create.
            return this;
        }

        /// <summary>
        /// Writes the three group header rows in a fixed order. The order matters because the
        /// second and third methods each move _filaHeaders down two rows from where the previous
        /// one left it.
        /// </summary>
        private void creteHeaders()
        {
            creteHeadersCreditos();
            creteHeadersLocalizaciones();
            creteHeadersOperacionesInexistentes();
        }

        /// <summary>
        /// Header row 1: the six taxpayer titles shared by all groups, followed by the four credit
        /// titles that match the four cells each credit gets in createBodyCreditos. Each title
        /// call's return value becomes the column for the next call, and the format call before
        /// each title is given that same column.
        /// </summary>
        private void creteHeadersCreditos()
        {
            int columna = 1;
            // Column 1 is formatted with a white font. This column holds the N° title and, in the
            // body, the row numbers on the dark background.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor( _filaHeaders, columna, 5, ExcelHorizontalAlignment.Left, Color.White);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 25, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 80, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Razón social");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 25, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Tipo persona");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Estatus RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "LCO");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(columna, 40, ExcelHorizontalAlignment.Center);
            // Group titles use a different helper that takes two colors, the group color and
            // black, which sets them apart from the six shared titles.
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Supuesto(Incumplidos)",
                Color.FromArgb(231, 234, 122), Color.Black);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 40, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Fecha publicación",
                Color.FromArgb(231, 234, 122), Color.Black);
            // The Monto column gets the number-format variant, which pairs with
            // setCellValueBorderNumber in the body.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(_filaHeaders, columna, 25, ExcelHorizontalAlignment.Right);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Monto",
                Color.FromArgb(231, 234, 122), Color.Black);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 40, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Fecha Actualización", Color.FromArgb(231, 234, 122), Color.Black);
        }

        /// <summary>
        /// Header row 3 repeats the six shared titles, then adds five not-located titles for the
        /// five cells per notice in createBodyLocalizacion. It labels one block after the shared
        /// columns. In the body this group starts after all credit blocks; for example, with
        /// countMaxCreditos at 2 it starts at column 15.
        /// </summary>
        private void creteHeadersLocalizaciones()
        {
            int columna = 1;
            // The two increments move from row 1 to row 3, leaving row 2 blank between the header
            // rows.
            _filaHeaders++;
            _filaHeaders++;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(_filaHeaders, columna, 5, ExcelHorizontalAlignment.Left, Color.White);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 25, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 80, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Razón social");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 25, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Tipo persona");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Estatus RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "LCO");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 40, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Supuesto(No localizados)",
                Color.FromArgb(200, 179, 156), Color.Black);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 40, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Fecha No localizado",
                Color.FromArgb(200, 179, 156), Color.Black);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 40, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Fecha Eliminado",
                Color.FromArgb(200, 179, 156), Color.Black);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 60, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Motivo",
                Color.FromArgb(200, 179, 156), Color.Black);
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 40, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColorFontColorFila(_filaHeaders, columna, "Fecha Actualización",
                Color.FromArgb(200, 179, 156), Color.Black);
        }

        /// <summary>
        /// Header for the nonexistent-operation group, two rows below the not-located header. The
        /// 17 titles after LCO match the 17 cells written for each operation in
        /// createBodyOperacion.
        /// </summary>
        private void creteHeadersOperacionesInexistentes()
        {
            int columna = 1;
            // Moves from row 3 to row 5. This final value places the first body row at 6.
            _filaHeaders++;
            _filaHeaders++;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(_filaHeaders, columna, 5, ExcelHorizontalAlignment.Left, Color.White);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 25, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 80, ExcelHorizontalAlignment.Left);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Razón social");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 25, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Tipo persona");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "Estatus RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderFila(_filaHeaders, columna, "LCO");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Left);
            // Titles in this group use the helper that takes only one color; no font color is
            // passed.
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Situación(Operación inexistente)",
                Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Número de oficio presunción", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha oficio presunción", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha publicación SAT presunto", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha publicación DOF presunto", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha actualización presunto", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Número de operación", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha operación", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha publicación SAT operación", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha publicación DOF operación", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha actualización operación", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Sentencia desde", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Número oficio sentencia", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha oficio sentencia", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha publicado SAT  sentencia", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha publicado DOF  sentencia", Color.FromArgb(213, 63, 84));
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(_filaHeaders, columna, 35, ExcelHorizontalAlignment.Center);
            // If each title advances one column, this last title sits in column 23, after the 6
            // shared columns and 17 group columns.
            columna = _workbookManager.setCellValueHeaderBorderColor(_filaHeaders, columna, "Fecha actualizado sentencia", Color.FromArgb(213, 63, 84));
        }

        /// <summary>
        /// Writes one row per taxpayer, starting at _filaHeaders + 1. For each row it resets
        /// _columna to 1 and writes the number plus five taxpayer fields in columns 1 to 6. It then
        /// hands _columna to the credit, not-located and operation helpers in that order, each
        /// continuing where the previous one stopped.
        /// </summary>
        private void createBody()
        {
            int num = 1;

            // The maxima must be computed before the loop, since every helper pads its row against
            // them. The same three values hold for all rows.
            countMaxCreditos = ReporteBlackList.selectMaxCountIntBlackListCreditosBody(_body);
            countMaxLocalizaciones = ReporteBlackList.selectMaxCountIntBlackListNoLocalizadosBody(_body);
            countMaxOperaciones = ReporteBlackList.selectMaxCountIntBlackListOperacionesInexistentesBody(_body);
            _fila = _filaHeaders + 1;

            foreach (ParametrosBlackList parametrosBlackList in _body) {
                _columna = 1;
                // Gives the whole row a solid white fill before any of its cells are written.
                BGColor(_fila);

                // The row number counts from 1 in list order and is independent of the sheet row,
                // which starts at 6.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(_fila, _columna, num.ToString(),
                    Color.White, RGB_COLOR_HEADER);
                _columna++;
                _workbookManager.setCellValueBorder(_fila, _columna, parametrosBlackList.Contribuyentes.RFC);
                _columna++;
                _workbookManager.setCellValueBorder(_fila, _columna, parametrosBlackList.Contribuyentes.RazonSocial);
                _columna++;
                _workbookManager.setCellValueBorder(_fila, _columna, parametrosBlackList.Contribuyentes.TipoPersona);
                _columna++;
                // Only the exact string "1" shows Disponible. Any other value, including null or
                // "0", shows No disponible. The LCO column below uses the same rule.
                _workbookManager.setCellValueBorder(_fila, _columna, parametrosBlackList.Contribuyentes.IsEstatusSAT == "1" ? "Disponible" : "No disponible");
                _columna++;
                _workbookManager.setCellValueBorder(_fila, _columna, parametrosBlackList.Contribuyentes.IsLCO == "1" ? "Disponible" : "No disponible");
                _columna++;

                // The call order must match the order of the header groups, since each helper
                // starts writing at the _columna value the previous helper left.
                createBodyCreditos(parametrosBlackList.Contribuyentes.Creditos);
                createBodyLocalizacion(parametrosBlackList.Contribuyentes.Locaalizaciones);
                createBodyOperacion(parametrosBlackList.Contribuyentes.OperacionesInexistentes);

                // Moves to the next sheet row; _columna is reset at the top of the next iteration.
                _fila++;

                // num counts taxpayers written, so the N° column reads 1, 2, 3 regardless of the
                // sheet row number.
                num++;
            }
        }

        /// <summary>
        /// Writes four cells per credit (Supuesto, first publication date, Monto, update date),
        /// then pads with empty blocks up to countMaxCreditos. For example, with countMaxCreditos
        /// at 3 and one credit, one filled block and two empty blocks are written, 12 cells in all,
        /// so _columna moves from 7 to 19. A null list writes nothing and leaves _columna
        /// unchanged.
        /// </summary>
        private void createBodyCreditos(List<BlackCreditosModel> Creditos)
        {
            int count = 0;
            if (Creditos != null)
            {
                if (Creditos.Count > 0)
                {
                    count = Creditos.Count;
                    foreach (var item in Creditos)
                    {
                        _workbookManager.setCellValueBorder(_fila, _columna, item.Supuesto);
                        _columna++;
                        // Date values pass through FechaCancelacionUtil before being written.
                        // Every date cell in the body goes through the same call.
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaPrimeraPublicacion));
                        _columna++;
                        // Monto is the only credit field written with setCellValueBorderNumber;
                        // the other three go through setCellValueBorder.
                        _workbookManager.setCellValueBorderNumber(_fila, _columna, item.Monto);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaActualizacion));
                        _columna++;
                    }
                    // If a row has more credits than countMaxCreditos, differenceCount is negative
                    // and the padding loop does not run.
                    int differenceCount = countMaxCreditos - count;
                    for (int i = 0; i < differenceCount; i++)
                    {
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        // Padding keeps the number setter for the Monto position and writes 0
                        // there instead of an empty string.
                        _workbookManager.setCellValueBorderNumber(_fila, _columna, 0);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                    }
                }
                else
                {
                    // An empty list writes countMaxCreditos empty blocks, for example 8 cells for
                    // a maximum of 2. With a maximum of 0 nothing is written.
                    if (countMaxCreditos != 0)
                    {
                        for (int i = 0; i < countMaxCreditos; i++)
                        {
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorderNumber(_fila, _columna, "0");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                        }
                    }
                }
            }
            
        }


        /// <summary>
        /// Uses the same scheme as createBodyCreditos, with five cells per notice: Supuesto,
        /// not-located date, removal date, Motivo and update date. Padding blocks are five empty
        /// strings with no numeric cell. For example, a maximum of 2 and one notice gives 10 cells.
        /// A null list writes nothing and leaves _columna unchanged.
        /// </summary>
        private void createBodyLocalizacion(List<BlackLocalizacionesModel> Localizaciones)
        {
            int count = 0;
            if (Localizaciones != null)
            {
                if (Localizaciones.Count > 0)
                {
                    count = Localizaciones.Count;
                    foreach (var item in Localizaciones)
                    {
                        _workbookManager.setCellValueBorder(_fila, _columna, item.Supuesto);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaNoLocalizacion));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaEliminadooNoLocalizacion));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, item.Motivo);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaActualizacion));
                        _columna++;
                    }
                    // The value is negative when a row has more notices than the maximum, and in
                    // that case no padding is written.
                    int differenceCount = countMaxLocalizaciones - count;
                    for (int i = 0; i < differenceCount; i++)
                    {
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;

                    }
                }
                else
                {
                    // An empty list writes countMaxLocalizaciones blocks of five empty cells, or
                    // nothing when the maximum is 0.
                    if (countMaxLocalizaciones != 0)
                    {
                        for (int i = 0; i < countMaxLocalizaciones; i++)
                        {
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                        }
                    }
                }
            }
           
        }

        /// <summary>
        /// Same scheme, with 17-cell blocks padded up to countMaxOperaciones. The cell order
        /// follows the 17 group titles written in creteHeadersOperacionesInexistentes. A null list
        /// writes nothing.
        /// </summary>
        private void createBodyOperacion(List<BlackOperacionesInexistentesModel> OperacionesInexistentes)
        {
           
            int count = 0;

            if (OperacionesInexistentes != null)
            {
                if (OperacionesInexistentes.Count > 0)
                {
                    count = OperacionesInexistentes.Count;
                    // Each operation fills 17 cells in order. They are: the situation, the
                    // presumption office number and four presumption dates, the operation number
                    // and four operation dates, then the sentence-from value, the sentence office
                    // number and four sentence dates.
                    foreach (var item in OperacionesInexistentes)
                    {
                        _workbookManager.setCellValueBorder(_fila, _columna, item.Situacion);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, item.NumeroOficioPresuncion);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaOficionPresuncion));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaPublicadoSATPresunto));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaPublicadoDOFPresunto));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaActualizacionPresunto));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, item.NumeroOperacion);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaOperacion));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaPublicadoSatOperacion));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaPublicadoDofOperacion));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaActualizacionOperacion));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, item.SentenciaDesde);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, item.NumeroOficioSentencia);
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaOficioSentencia));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaPublicadoSatSentencia));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaPublicadoDofSentencia));
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, FechaCancelacionUtil.verifcarFechaCancelacionDateTime(item.FechaActualizacionSentencia));
                        _columna++;
                        
                    }
                    // Padding must write exactly 17 cells per missing operation. Adding or
                    // removing a field in the block above requires the same change here and in the
                    // empty-list branch below.
                    int differenceCount = countMaxOperaciones - count;
                    for (int i = 0; i < differenceCount; i++)
                    {
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;
                        _workbookManager.setCellValueBorder(_fila, _columna, "");
                        _columna++;

                    }
                }
                else
                {
                    // An empty list writes countMaxOperaciones blocks of 17 empty cells; for
                    // example, a maximum of 2 writes 34 cells.
                    if (countMaxOperaciones != 0)
                    {
                        for (int i = 0; i < countMaxOperaciones; i++)
                        {
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                            _workbookManager.setCellValueBorder(_fila, _columna, "");
                            _columna++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Drops the report data reference, disposes the workbook manager, then waits for pending
        /// finalizers and forces a generation-2 collection, in that order.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            _workbookManager.Dispose();
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }

        /// <summary>
        /// Applies a solid white fill to the whole row. In createBody it runs before any cell of
        /// the row is written, so cell-level colors such as those of the row-number cell are set on
        /// top of it.
        /// </summary>
        private void BGColor(int row)
        {
            Color color = Color.White;
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(color);
        }

        /// <summary>
        /// Writes the workbook to path. Failures are logged and rethrown, so the caller learns that
        /// the file was not written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                _workbookManager.save(path);
                // Logged only after the save call returns, so the path is never reported for a
                // failed write.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de la BlackList | " + ex.Message);
                throw;
            }

            return this;
        }
    }
}
