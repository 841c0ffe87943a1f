/*
 * Builds the header row of the custom Excel report and records the full ordered list of column
 * titles. createHeaders first writes a narrow "N°" counter column. It then normalizes the selected
 * columns through removeDuplicateFechaEmision, and writes one formatted header per selected
 * column. After that come repeated blocks of payment related-document retention and transfer
 * columns, sized by the countMax fields. _workbookManager.setCellValueHeader returns the column
 * index to use next, so each header call must take the value returned by the previous one.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;



namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public partial class ReportePersonalizadoExcel : IReportePersonalizado, IReporter, IDisposable
    {
        /// <summary>
        /// Writes every header cell from left to right, starting at column 1, and extends
        /// ListaColumnasTodasSeleccionadasAdicional with the generated payment titles.
        /// countMaxDocumentoRelacionadoRetenciones and countMaxDocumentoRelacionadoTraslados must
        /// already be set before this runs, because they decide how many extra blocks appear.
        /// </summary>
        private void createHeaders()
        {
            // Column counter threaded through every header call; each setCellValueHeader call
            // returns the index where the next header goes.
            int countColumn = 1;
            // Creando la primera columna
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(countColumn, 5, OfficeOpenXml.Style.ExcelHorizontalAlignment.Left, Color.White);
            countColumn = _workbookManager.setCellValueHeader(countColumn, "N°");
            // Fin Creando la primera columna

            // Remover 'Fecha Emisión sin Horas' para no repetir titulos de columnas
            removeDuplicateFechaEmision();
            // Fin-Remover 'Fecha Emisión sin Horas' para no repetir titulos de columnas

            foreach (string item in ListaColumnasTodasSeleccionadas)
            {
                // Every selected column first gets the default centered format with 45. The
                // keyword checks below can then replace it, and they are not exclusive. If a title
                // matches more than one group, each matching call runs in order, so the last one
                // applied wins.
                _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(countColumn, 45, ExcelHorizontalAlignment.Center);
                // Matching uses Contains, so any title holding one of these words as a substring,
                // such as "Subtotal" containing "total"… only when the case matches "Total", is
                // right-aligned with 25.
                if (item.Contains("Total") || item.Contains("Importe") || item.Contains("Descuento") || item.Contains("Valor Unitario"))
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 25, ExcelHorizontalAlignment.Right, null);
                }
                if (item.Contains("Descripción") || item.Contains("Sello") || item.Contains("Certificado"))
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 60, ExcelHorizontalAlignment.Left, null);
                }
                if (item.Contains("Razón") || item.Contains("Régimen") || item.Contains("Forma de Pago") || item.Contains("Método de Pago"))
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 25, ExcelHorizontalAlignment.Left, null);
                }

                countColumn = _workbookManager.setCellValueHeader(countColumn, item);
            }


            // From here on, the payment titles are appended to
            // ListaColumnasTodasSeleccionadasAdicional in the same order as their header cells are
            // written.
            ListaColumnasTodasSeleccionadasAdicional = ListaColumnasTodasSeleccionadas;


            //TITULOS DE COLUMNAS NECESARIOS
            if (countMaxDocumentoRelacionadoRetenciones > 0)
            {
                // One-based suffix shared by the five titles of each retention block; it always
                // equals i + 1.
                int coutTitle = 1;

                // Each pass writes five right-aligned columns: base, factor type, amount, tax and
                // rate. For example, a maximum of 2 yields 10 columns, with titles ending in 1 and
                // then 2.
                for (int i = 0; i < countMaxDocumentoRelacionadoRetenciones; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Base Retención " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Base Retención " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Tipo Factor Retención " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Tipo Factor Retención " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Importe Retención " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Importe Retención " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Impuesto Retención " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Impuesto Retención " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - TasaOCuota Retención " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - TasaOCuota Retención " + coutTitle.ToString());
                    coutTitle++;
                }
            }


            // Transfer blocks are written after all retention blocks and follow the same
            // five-column pattern, with their own suffix that restarts at 1.
            if (countMaxDocumentoRelacionadoTraslados > 0)
            {
                int coutTitle = 1;
                for (int i = 0; i < countMaxDocumentoRelacionadoTraslados; i++)
                {
                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Base Traslado " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Base Traslado " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Tipo Factor Traslado " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Tipo Factor Traslado " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Importe Traslado " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Importe Traslado " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - Impuesto Traslado " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - Impuesto Traslado " + coutTitle.ToString());

                    _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(countColumn, 45, ExcelHorizontalAlignment.Right, null);
                    countColumn = _workbookManager.setCellValueHeader(countColumn, "Pagos | Pago Doc.Rel - TasaOCuota Traslado " + coutTitle.ToString());
                    ListaColumnasTodasSeleccionadasAdicional.Add("Pagos | Pago Doc.Rel - TasaOCuota Traslado " + coutTitle.ToString());
                    coutTitle++;
                }
            }
        }

        /// <summary>
        /// Leaves at most one issue-date column named "Fecha Emisión". When both variants are
        /// selected, only the "sin Horas" entry is removed, and the flag is left unchanged. When
        /// neither variant is present, nothing changes.
        /// </summary>
        private void removeDuplicateFechaEmision()
        {
            if (ListaColumnasTodasSeleccionadas.Contains("Fecha Emisión") && ListaColumnasTodasSeleccionadas.Contains("Fecha Emisión sin Horas"))
            {
                ListaColumnasTodasSeleccionadas.Remove("Fecha Emisión sin Horas");
            }
            else if (ListaColumnasTodasSeleccionadas.Contains("Fecha Emisión sin Horas"))
            {
                // The position is captured before removal, so the replacement keeps the column
                // where the user placed it. For example, ["RFC", "Fecha Emisión sin Horas",
                // "Total"] becomes ["RFC", "Fecha Emisión", "Total"].
                int IndexFechaHoras = ListaColumnasTodasSeleccionadas.IndexOf("Fecha Emisión sin Horas");
                ListaColumnasTodasSeleccionadas.Remove("Fecha Emisión sin Horas");
                ListaColumnasTodasSeleccionadas.Insert(IndexFechaHoras, "Fecha Emisión");

                // Marks that the plain "Fecha Emisión" header here stands for the date-only
                // variant the user selected.
                _isFechaEmisionsinHohras = true;

                // Rebuilds the list without repeated names. ListaColumnasTodasSeleccionadas then
                // refers to a new list rather than the one that was edited above.
                ListaColumnasTodasSeleccionadas = ListaColumnasTodasSeleccionadas.Distinct().ToList();
            }
        }
    }
}
