/*
 * Builds a query-history spreadsheet through a workbook manager that this instance owns and
 * disposes. create stores the rows from the builder, initializes the worksheet, styles row 1 for
 * headers, writes one bordered row per entry from row 2 down, then writes the thirteen header
 * cells with their column widths and alignment. The rows held in _body are set by create and read
 * only by createBody, so createBody must not run on its own. save writes the finished workbook to
 * a path and should only follow a successful create.
 */
using Common.Loggin;
using Common.src.Enum;
using OfficeOpenXml.Style;

using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Reporteador.src.IO.Consultas.XLSX
{
    public class ReporteConsultaXLSX : IConsultasReporte, IReporter
    {


        private readonly IReporteadorEPPlus _workbookManager; 
        private List<ParametrosConsultaReporte> _body; 
        /// <summary>
        /// Dark header fill, reused in the body for the row-number cell of each data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        public ReporteConsultaXLSX(IReporteadorEPPlus workBookManager = null)
        {
            // A supplied manager replaces the default ExcelPackageManager; either way Dispose on
            // this instance disposes it.
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Errors are logged and rethrown, so the caller never gets this instance back with a
        /// half-built sheet.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
              
                // A null ParametrosConsultas makes createBody throw, which is logged and
                // rethrown below.
                _body = body.ParametrosConsultas;
                // Runs before every getWorksheet call made in create, createBody and creteHeaders.
                _workbookManager.init("Historial Consulta CIEC");

                LoggerService.LogInfo("Iniciando el reporte Clientes");
                LoggerService.LogInfo("Iniciando el reporte Clientes", TipoLog.LOG_INFO);

                // Row 1 is styled before any header text is written, and it is the row
                // creteHeaders fills.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White); 
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;

                // The body is written before the headers, so the header pass's column width and
                // alignment settings are applied last.
                createBody();
                creteHeaders();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte Clientes | " + e.Message);
                // Rethrowing with throw keeps the original stack trace after the message is
                // logged.
                throw;
            }
            return this;
        }
        private void creteHeaders()
        {
            // Column counter for the header row; the header cells themselves are in row 1.
            int index = 1;

            // The N° column gets a narrow width and white font, matching the white-on-dark row
            // numbers written in the body.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(index, 5,
                                                ExcelHorizontalAlignment.Left, Color.White);
            // The returned value becomes the column for the next header, so each call moves the
            // header one column along.
            index = _workbookManager.setCellValueHeader(index, "N°");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30, 
                                                ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "Fecha Solicitud");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30,
                                                ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "RFC Solicitante");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, 
                                                ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Tipo Movimiento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45,
                                                ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Estatus");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30,
                                                ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "Fecha Inicial");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30, 
                                                ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "Fecha Final");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30, 
                                                ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Total Encontrado");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30, 
                                                ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Tipo Dato");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 30, 
                                                ExcelHorizontalAlignment.Center);
            index = _workbookManager.setCellValueHeader(index, "Estatus Solicitud");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 40, 
                                                ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "Descripción Búsqueda");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 40, 
                                                ExcelHorizontalAlignment.Left);
            index = _workbookManager.setCellValueHeader(index, "Complemento");

            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(index, 45, 
                                                ExcelHorizontalAlignment.Left);
            // These thirteen headers line up in order with the thirteen cells createBody writes
            // per row, so adding or moving a column means changing both methods the same way.
            index = _workbookManager.setCellValueHeader(index, "UUID Consulta");

           
        }
       
        private void createBody()
        {
            // index is the worksheet row, starting below the header row; idx is the 1-based number
            // shown in the first column. For example, the third entry goes to row 4 and shows 3.
            int index = 2;
            int indexCel = 1, idx = 1;

            // An empty list leaves a sheet with only the header row; a null list throws here and
            // is logged and rethrown by create.
            foreach (ParametrosConsultaReporte item in _body)
            {
                // The whole row gets a solid white fill before its cells are written.
                BGColor(index);
                // The column restarts at 1 for each entry.
                indexCel = 1;

                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(index, indexCel, idx.ToString(), Color.White, RGB_COLOR_HEADER);  indexCel++;
                // The null-conditional chain passes null for a missing entry or Consulta instead
                // of throwing, so such a row keeps its number but has empty data cells.
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.FechaProcesado);                                                indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.RFCSolicitante);                                                indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.TipoSolicitud);                                               indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.EstadoComprobante);                                            indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.FechaInicio);                                                  indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.FechaFinal);                                                   indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.TotalCFDIS);                                                   indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.Tipo);                                                         indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.Estatus);                                                      indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.Descripcion);                                                  indexCel++;
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.Complemento);                                                  indexCel++;
                // The UUID is upper-cased; a null UUID stays null.
                _workbookManager.setCellValueBorder(index, indexCel, item?.Consulta?.UUID?.ToUpper());
                // After twelve increments indexCel is 13 here, so only the UUID column is
                // auto-fitted, once per data row.
                _workbookManager.getWorksheet().Column(indexCel).AutoFit(); 
                indexCel++;
                index++;
                idx++;
            }
        }

        /// <summary>
        /// Gives the given row a solid white background fill across the row.
        /// </summary>
        private void BGColor(int row)
        {
            Color colorBgDefault = Color.White;

            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(colorBgDefault);
        }

        /// <summary>
        /// After this the manager is disposed and the instance should not be used to create or save
        /// again.
        /// </summary>
        public void Dispose() => _workbookManager.Dispose();

        /// <summary>
        /// A failed save is logged and rethrown to the caller.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // Needs a workbook built by create first, since it saves what the manager
                // currently holds.
                _workbookManager.save(path);
                // Logged only after the save has returned without throwing.
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch ( Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Clientes | " + e.Message);
                throw;
            }
            return this;
        }
    }
}
