/*
 * Builds an Excel worksheet of blacklisted taxpayers: one row per record with a number, RFC, name,
 * person type and two availability flags, followed by repeated column groups for credits,
 * locations and nonexistent operations. create is the entry point. It sets up the sheet through
 * the injected IReporteadorEPPlus, styles row 1, writes the body rows from row 2 and then writes
 * the header labels, and save hands the finished workbook to the manager. The body helpers share
 * the _fila and _columna cursor fields and must run in credits, locations, operations order so
 * each cell lands under its header group. Every row is padded to the largest count found for each
 * group, so all rows share one column layout.
 */
using Common.Loggin;
using Common.src.Enum;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Reporteador.src.Reportes.BlackList.XLSX
{
    /// <summary>
    /// Implements IReporter with create and save, both of which return the instance so they can be
    /// chained. IDisposable disposes the workbook manager it holds.
    /// </summary>
    public class ReporteBlackListXLSX : IReporter, IDisposable
    {
        /// <summary>
        /// Every style, cell write and the final save go through this object, and Dispose disposes
        /// it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Records taken from the builder in create. List order is row order, and the per-group
        /// maxima that size both the headers and the padding are computed from this same list.
        /// </summary>
        private List<ParametrosBlackList> _body;
        /// <summary>
        /// Dark fill used for the first row and for every N° cell in the body.
        /// </summary>
        private Color RGB_COLOR_HEADER = System.Drawing.Color.FromArgb(65, 71, 72);
        /// <summary>
        /// Column cursor for the row being written. createBody resets it to 1 per record, and each
        /// group helper leaves it on the first column after its group, which is where the next
        /// helper starts writing.
        /// </summary>
        private int _columna = 1;
        /// <summary>
        /// Row cursor, starting at 2 because the first row is styled for headers. It advances once
        /// per record and is never reset, so only the first create on an instance starts writing at
        /// row 2.
        /// </summary>
        private int _fila = 2;
        /// <summary>
        /// Set in createBody before any row is written. createBodyCreditos pads every row up to
        /// this many four-cell credit groups.
        /// </summary>
        private int countMaxCreditos = 0;//limite maximo de creditos
        /// <summary>
        /// Set in createBody. createBodyLocalizacion pads every row up to this many five-cell
        /// location groups.
        /// </summary>
        private int countMaxLocalizaciones = 0;//limite maximo de localizaciones
        /// <summary>
        /// Set in createBody. createBodyOperacion pads every row up to this many seventeen-cell
        /// operation groups.
        /// </summary>
        private int countMaxOperaciones = 0;//limite maximo de operaciones
        /// <summary>
        /// An injected manager is used as given, and a null argument falls back to a new
        /// ExcelPackageManager. Either way this instance disposes it in Dispose.
        /// </summary>
        public ReporteBlackListXLSX(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Fills the worksheet from body.ParametrosBlackLists and returns this so save can follow.
        /// The body is written before the headers. The headers size their groups through separate
        /// selectors from the ones createBody uses, so both must produce the same maximum per group
        /// or data columns drift away from their labels.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Kept in a field because createBody, creteHeaders and Dispose all read it.
                this._body = body.ParametrosBlackLists;


                // Called with a fixed title before the row styling and cell writes below, all of
                // which go through the manager's worksheet.
                this._workbookManager.init("Contribuyentes en la lista negra");

                //LOG INFO
                LoggerService.LogInfo($"Iniciando el reporte de la blacklist en xlsx", TipoLog.LOG_REPORTE);
                // The same start message is written twice, once to the report log and once to the
                // general info log.
                LoggerService.LogInfo($"Iniciando el reporte de la blacklist en xlsx", TipoLog.LOG_INFO);

                //HEADER GENERAL
                this._workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                // The number cells in the body reuse RGB_COLOR_HEADER so the N° column matches
                // the header band.
                this._workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER); //#414748
                // Font colour and size are set for row 1 as a whole. The credit and location
                // header setters below still pass their own font colour.
                this._workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(System.Drawing.Color.White);
                this._workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                //CREAR LOS ENCABEZADOS Y EL BODY
                this.createBody();
                // Called after createBody, which writes from row 2 onward and so leaves the styled
                // first row free.
                this.creteHeaders();
            }
            catch (Exception ex)
            {
                // Any exception is logged and rethrown, so no later save writes a workbook that
                // is only partly built.
                LoggerService.LogError("Error en el reporte de la BlackList" + " | " + ex.Message, TipoLog.LOG_REPORTE);
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }

            // Returning the instance lets a caller write create(...).save(path).
            return this;
        }
        /// <summary>
        /// Writes the header labels left to right, taking each next column from the value the
        /// setter returns. Six fixed columns come first. Then one numbered group follows for each
        /// credit, location and operation of the records with the most of each, so labels read "1 -
        /// ...", "2 - ..." and so on. Before each label, a format call on the same column sets its
        /// width and alignment.
        /// </summary>
        private void creteHeaders()
        {

            // Header column cursor, separate from _columna. It starts at 1, as each body row does.
            int start = 1;
            // The N° column is 5 wide with white font, to sit on the dark fill the body gives
            // those cells.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(start, 5, ExcelHorizontalAlignment.Left, Color.White);
            // Each header setter returns the column after the one it wrote, which is why start is
            // reassigned every time. Over these six fixed columns start goes from 1 to 7.
            start = this._workbookManager.setCellValueHeader(start, "N°");

            // Widths for RFC, Razón social, Tipo persona, Estatus RFC and LCO are 25, 80, 25, 35
            // and 35. These line up with body columns 2 to 6 in createBody.
            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Left);
            start = this._workbookManager.setCellValueHeader(start, "RFC");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 80, ExcelHorizontalAlignment.Left);
            start = this._workbookManager.setCellValueHeader(start, "Razón social");


            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 25, ExcelHorizontalAlignment.Center);
            start = this._workbookManager.setCellValueHeader(start, "Tipo persona");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
            start = this._workbookManager.setCellValueHeader(start, "Estatus RFC");

            this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
            start = this._workbookManager.setCellValueHeader(start, "LCO");


            //creditos
            int count_incremental_credito = 1;
            // Only the number of items in the selected record's Creditos matters here, not their
            // values. Example: if the largest credit list has 2 items, this loop writes 8 headers
            // in columns 7 to 14, matching two credit groups in every body row.
            foreach (var c in ReporteBlackList.selectMaxCountBlackListCreditos(this._body).Contribuyentes?.Creditos)
            {
                // Four columns per credit, in the order createBodyCreditos fills them: supuesto,
                // first publication date, amount, update date.
                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
                // All four credit headers share one colour pair with black text, so the group
                // reads as a single block.
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_credito.ToString() + " - Supuesto(Incumplidos)", Color.FromArgb(231, 234, 122), Color.Black);

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_credito.ToString() + " - Fecha publicación", Color.FromArgb(231, 234, 122), Color.Black);

                // Only the amount column uses the number-format variant and right alignment,
                // matching the numeric cells createBodyCreditos writes there.
                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(start, 25, ExcelHorizontalAlignment.Right, null);
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_credito.ToString() + " - Monto", Color.FromArgb(231, 234, 122), Color.Black);

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_credito.ToString() + " - Fecha Actualización", Color.FromArgb(231, 234, 122), Color.Black);
                // This counter only labels the headers and does not index into the credit list.
                count_incremental_credito++;
            }

            //localizaciones
            int count_incremental_localizacion = 1;
            // Same scheme for locations, with five columns per item. This must match
            // createBodyLocalizacion and countMaxLocalizaciones.
            foreach (var l in ReporteBlackList.selectMaxCountBlackListNoLocalizados(this._body).Contribuyentes?.Locaalizaciones)
            {
                // Supuesto and Motivo are left-aligned, at widths 40 and 60. The three date
                // columns in the group are centred.
                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Left);
                // Location headers use their own colour pair with black text, distinct from the
                // credit group.
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_localizacion.ToString() + " - Supuesto(No localizados)", Color.FromArgb(200, 179, 156), Color.Black);

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_localizacion.ToString() + " - Fecha No localizado", Color.FromArgb(200, 179, 156), Color.Black);

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_localizacion.ToString() + " - Fecha Eliminado", Color.FromArgb(200, 179, 156), Color.Black);

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 60, ExcelHorizontalAlignment.Left);
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_localizacion.ToString() + " - Motivo", Color.FromArgb(200, 179, 156), Color.Black);

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 40, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColorFontColor(start, " " + count_incremental_localizacion.ToString() + " - Fecha Actualización", Color.FromArgb(200, 179, 156), Color.Black);

                count_incremental_localizacion++;
            }

            //operaciones
            int count_incremental_operaciones = 1;
            // One header group of seventeen columns is written per element, which must match the
            // seventeen cells per operation in createBodyOperacion.
            foreach (var l in ReporteBlackList.selectMaxCountBlackListOperacionesInexistentes(this._body).Contribuyentes?.OperacionesInexistentes)
            {
                // All seventeen operation columns are 35 wide. Only the first, the situation, is
                // left-aligned.
                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Left);
                // Operation headers use setCellValueHeaderBorderColor, which takes one colour and
                // no font colour, unlike the credit and location groups.
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Situación(Operación inexistente)", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Número de oficio presunción", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha oficio presunción", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha publicación SAT presunto", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha publicación DOF presunto", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha actualización presunto", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                // The labels run in three blocks, presunción, operación and sentencia, in the same
                // order createBodyOperacion reads the model's properties.
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Número de operación", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha operación", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha publicación SAT operación", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha publicación DOF operación", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha actualización operación", Color.FromArgb(213, 63, 84));


                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Sentencia desde", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Número oficio sentencia", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " -  Fecha oficio sentencia", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha publicado SAT  sentencia", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha publicado DOF  sentencia", Color.FromArgb(213, 63, 84));

                this._workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(start, 35, ExcelHorizontalAlignment.Center);
                start = this._workbookManager.setCellValueHeaderBorderColor(start, " " + count_incremental_operaciones.ToString() + " - Fecha actualizado sentencia", Color.FromArgb(213, 63, 84));

                // The group number advances once per seventeen-column block.
                count_incremental_operaciones++;
            }
        }
        /// <summary>
        /// Writes one row per record in _body order, starting at _fila and numbering rows from 1.
        /// The three maxima are stored first because every helper reads them to pad the row. Each
        /// record writes six fixed cells, then its credit, location and operation groups, all along
        /// the shared _columna cursor.
        /// </summary>
        private void createBody()
        {
            // Display number for the N° column, separate from the sheet row, so record 1 shows "1"
            // on row 2.
            int contador = 1;
            // Must be set before the loop. Each helper subtracts a record's own count from these
            // values to decide how many empty groups to add.
            this.countMaxCreditos = ReporteBlackList.selectMaxCountIntBlackListCreditosBody(this._body);
            this.countMaxLocalizaciones = ReporteBlackList.selectMaxCountIntBlackListNoLocalizadosBody(this._body);
            this.countMaxOperaciones = ReporteBlackList.selectMaxCountIntBlackListOperacionesInexistentesBody(this._body);
            // A record whose Contribuyentes is null throws on the first property read below;
            // create logs that and rethrows.
            foreach (var blackListModel in this._body)
            {
                //Establecer fila desde la columna 1
                this._columna = 1;
                // The whole row gets a solid white fill before its cells are written. The N° cell
                // written next sets its own dark background.
                BGColor(this._fila);
                //Creamos el numero incremental
                this._workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(this._fila, this._columna, contador.ToString(), System.Drawing.Color.White, this.RGB_COLOR_HEADER);
                this._columna = this._columna + 1;
                this._workbookManager.setCellValueBorder(this._fila, this._columna, blackListModel.Contribuyentes.RFC);
                this._columna = this._columna + 1;
                this._workbookManager.setCellValueBorder(this._fila, this._columna, blackListModel.Contribuyentes.RazonSocial);
                this._columna = this._columna + 1;
                this._workbookManager.setCellValueBorder(this._fila, this._columna, blackListModel.Contribuyentes.TipoPersona);
                this._columna = this._columna + 1;
                // Only the exact string "1" gives "Disponible". Any other value, including null or
                // "0", gives "No disponible". The LCO column below follows the same rule.
                this._workbookManager.setCellValueBorder(this._fila, this._columna, blackListModel.Contribuyentes.IsEstatusSAT == "1" ? "Disponible" : "No disponible");
                this._columna = this._columna + 1;
                this._workbookManager.setCellValueBorder(this._fila, this._columna, blackListModel.Contribuyentes.IsLCO == "1" ? "Disponible" : "No disponible");
                // _columna is now 7, the first credit column, which matches the header cursor
                // after the six fixed labels.
                this._columna = this._columna + 1;
                // These three calls must stay in this order. Each starts where the previous one
                // left _columna, and the headers run credits, then locations, then operations.
                this.createBodyCreditos(blackListModel.Contribuyentes.Creditos);
                this.createBodyLocalizacion(blackListModel.Contribuyentes.Locaalizaciones);
                this.createBodyOperacion(blackListModel.Contribuyentes.OperacionesInexistentes);

                // The next record goes one row down. _columna is reset at the top of the loop.
                this._fila = this._fila + 1;

                contador++;
            }
        }

        /// <summary>
        /// Writes four cells per credit from _columna on the current row, then pads with empty
        /// groups until the row holds countMaxCreditos credit groups. It leaves _columna on the
        /// first location column. Example: with countMaxCreditos 3 and one credit starting at
        /// column 7, columns 7 to 10 get data, columns 11 to 18 get two padding groups, and
        /// _columna ends at 19.
        /// </summary>
        private void createBodyCreditos(List<Common.src.Model.BlackList.BlackCreditosModel> Creditos)
        {
            int count_credito = 0;
            // A null Creditos is treated as an empty list, so the row is padded the same way as
            // a taxpayer with no credits.
            Creditos = Creditos ?? new List<Common.src.Model.BlackList.BlackCreditosModel>();
            if (Creditos != null)
            {
                if (Creditos.Count > 0)
                {
                    // The number of real credits, used below to work out how many padding groups
                    // remain.
                    count_credito = Creditos.Count;
                    foreach (var credito in Creditos)
                    {
                        //Supuesto
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, credito.Supuesto);
                        this._columna = this._columna + 1;
                        //Fecha de primera publicación
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(credito.FechaPrimeraPublicacion));
                        this._columna = this._columna + 1;
                        //Monto
                        this._workbookManager.setCellValueBorderNumber(this._fila, this._columna, credito.Monto);
                        this._columna = this._columna + 1;
                        //Fecha de actualización
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(credito.FechaActualizacion));
                        this._columna = this._columna + 1;
                    }
                    if (this.countMaxCreditos != 0)
                    {
                        // Padding groups needed. With maximum 3 and count 1 this is 2. If a count
                        // ever exceeded the maximum the value would be negative and the loop would
                        // not run.
                        int limite = this.countMaxCreditos - count_credito;
                        for (int i = 0; i < limite; i++)
                        {
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            // In a padding group the amount slot receives the number 0 rather than
                            // an empty string.
                            this._workbookManager.setCellValueBorderNumber(this._fila, this._columna, 0);
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                        }
                    }

                }
                else
                {
                    // Empty list: every group is padding. With countMaxCreditos 2 this writes 8
                    // cells and moves _columna forward by 8.
                    if (this.countMaxCreditos != 0)
                    {
                        for (int i = 0; i < this.countMaxCreditos; i++)
                        {
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            // Here the amount slot is given the string "0" through the same
                            // numeric setter.
                            this._workbookManager.setCellValueBorderNumber(this._fila, this._columna, "0");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Writes five cells per location from _columna, then pads with empty five-cell groups up
        /// to countMaxLocalizaciones, leaving _columna on the first operation column. Example:
        /// starting at column 15 with maximum 2 and one location, columns 15 to 19 get data,
        /// columns 20 to 24 are padding, and _columna ends at 25.
        /// </summary>
        private void createBodyLocalizacion(List<Common.src.Model.BlackList.BlackLocalizacionesModel> Localizaciones)
        {
            int count_localizacion = 0;
            // A null Localizaciones is treated as an empty list, so the row is padded the same
            // way as a taxpayer with no locations.
            Localizaciones = Localizaciones ?? new List<Common.src.Model.BlackList.BlackLocalizacionesModel>();
            if (Localizaciones != null)
            {
                if (Localizaciones.Count > 0)
                {
                    // The number of real locations, used below to size the padding.
                    count_localizacion = Localizaciones.Count;

                    foreach (var localizacion in Localizaciones)
                    {
                        //Supuesto
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, localizacion.Supuesto);
                        this._columna = this._columna + 1;
                        //Fecha de no localizado
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(localizacion.FechaNoLocalizacion));
                        this._columna = this._columna + 1;
                        //Fecha de eliminado
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(localizacion.FechaEliminadooNoLocalizacion));
                        this._columna = this._columna + 1;
                        //Motivo
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, localizacion.Motivo);
                        this._columna = this._columna + 1;
                        //Fecha de actualización
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(localizacion.FechaActualizacion));
                        this._columna = this._columna + 1;
                    }
                    if (this.countMaxLocalizaciones != 0)
                    {
                        // Padding groups needed. Unlike the credit padding, all five cells are
                        // empty strings, including no numeric slot.
                        int limite = this.countMaxLocalizaciones - count_localizacion;
                        for (int i = 0; i < limite; i++)
                        {
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                        }
                    }

                }
                else
                {
                    // Empty list: countMaxLocalizaciones full groups of five empty cells are
                    // written, so the operation group still starts at the column its header
                    // expects.
                    if (this.countMaxLocalizaciones != 0)
                    {
                        for (int i = 0; i < this.countMaxLocalizaciones; i++)
                        {
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes seventeen cells per operation from _columna, then pads with empty seventeen-cell
        /// groups up to countMaxOperaciones. Unlike the credit and location helpers it does not
        /// replace a null list, so a null list writes no cells for this group at all. Because
        /// operations are the last group in the row, no other cell moves as a result.
        /// </summary>
        private void createBodyOperacion(List<Common.src.Model.BlackList.BlackOperacionesInexistentesModel> OperacionesInexistentes)
        {
            int count_operacion = 0;
            if (OperacionesInexistentes != null)
            {
                if (OperacionesInexistentes.Count > 0)
                {
                    // The number of real operations, used below to size the padding.
                    count_operacion = OperacionesInexistentes.Count;
                    // Each operation writes seventeen cells. The padding loops below and the header
                    // loop must keep exactly that width and order.
                    foreach (var operacion in OperacionesInexistentes)
                    {
                        // Situación, the two oficio numbers, the operation number and "sentencia
                        // desde" are written as given. The other twelve cells are dates passed
                        // through the date helper.
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, operacion.Situacion);
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, operacion.NumeroOficioPresuncion);
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaOficionPresuncion));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaPublicadoSATPresunto));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaPublicadoDOFPresunto));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaActualizacionPresunto));
                        this._columna = this._columna + 1;
                        // Seventh cell of the group: the operación block starts here with the
                        // operation number.
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, operacion.NumeroOperacion);
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaOperacion));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaPublicadoSatOperacion));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaPublicadoDofOperacion));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaActualizacionOperacion));
                        this._columna = this._columna + 1;
                        // Twelfth cell of the group: the sentencia block starts here, under the
                        // "Sentencia desde" label.
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, operacion.SentenciaDesde);
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, operacion.NumeroOficioSentencia);
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaOficioSentencia));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaPublicadoSatSentencia));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaPublicadoDofSentencia));
                        this._columna = this._columna + 1;
                        this._workbookManager.setCellValueBorder(this._fila, this._columna, Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionDateTime(operacion.FechaActualizacionSentencia));
                        this._columna = this._columna + 1;

                    }
                    if (this.countMaxOperaciones != 0)
                    {
                        // Pads the row with empty 17-cell groups up to countMaxOperaciones. For
                        // example, a maximum of 2 with 1 operation adds 17 empty cells.
                        int limite_operacion = this.countMaxOperaciones - count_operacion;
                        for (int i = 0; i < limite_operacion; i++)
                        {
                            // Every padding cell in an operation group is an empty string, and
                            // none goes through the numeric setter.
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                        }
                    }
                }
                else
                {
                    // This is the branch for an empty, non-null list. The full countMaxOperaciones
                    // × 17 cells are written empty.
                    if (this.countMaxOperaciones != 0)
                    {
                        // One full empty group per operation slot. With maximum 2 this writes 34
                        // cells.
                        for (int i = 0; i < this.countMaxOperaciones; i++)
                        {
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                            this._workbookManager.setCellValueBorder(this._fila, this._columna, "");
                            this._columna = this._columna + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the record list and disposes the workbook manager, then waits for pending
        /// finalizers and requests a full collection. It reads _body first, so it expects create to
        /// have run. With _body still null, the ToList call throws before the manager is disposed.
        /// </summary>
        public void Dispose()
        {
            this._body.ToList().Clear();
            this._body = null;
            // The manager is disposed even when it was injected through the constructor, so a
            // caller that passes one hands over its ownership.
            this._workbookManager.Dispose();
            // Waits for queued finalizers, then GC.Collect(2) requests a collection of every
            // generation up to 2.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
        /// <summary>
        /// Gives the given row a solid white fill as a row-level style. createBody calls it before
        /// writing that row's cells.
        /// </summary>
        private void BGColor(int row)
        {
            Color bg = Color.White;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            this._workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(bg);
        }

        /// <summary>
        /// Save failures are logged and rethrown, so the caller learns that the file was not
        /// written.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // Writing the file is entirely delegated to the manager. The path is logged only
                // after that call returns without throwing.
                this._workbookManager.save(path);

                //LOG DE NOTIFICACIÓN
                LoggerService.LogInfo($"Guardando el reporte: {path}", TipoLog.LOG_REPORTE);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte de la BlackList" + " | " + ex.Message, TipoLog.LOG_REPORTE);
                throw;
            }
            // Returns the instance, as create does, so further calls can follow.
            return this;

        }
    }
}
