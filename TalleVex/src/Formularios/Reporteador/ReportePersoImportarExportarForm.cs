/*
 * Shows the chosen columns joined by the separator in one editable box. Either action button
 * parses the box into a column list and stores it, flagged as export or import, in parameters that
 * getParametrosReporte hands back once the dialog closes with OK. Cancelling or closing the window
 * leaves the empty parameters created with the form.
 */
using Common.src.Model.Configuraciones;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Reporteador
{
    /// <summary>
    /// Imports or exports the column selection of the custom report as text, the columns separated
    /// by " | ". Exportar writes the current selection to a text file; Importar takes the columns
    /// written in the box (or loaded from a file) and closes with OK.
    /// </summary>
    public class ReportePersoImportarExportarForm : Form
    {
        private const string SEPARADOR = " | ";
        private readonly TextBox txtColumnas;
        /// <summary>
        /// Replaced by a new object on Exportar or Importar; until then it is the empty one created
        /// here, which is what the caller gets after Cancelar.
        /// </summary>
        private ParametrosReportePersonalizado _parametros = new ParametrosReportePersonalizado();

        public ReportePersoImportarExportarForm(IDbConnection connection, Configuracion configuracion, List<string> columnasSeleccionadas)
        {
            // A null list shows an empty box instead of failing in string.Join.
            txtColumnas = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = string.Join(SEPARADOR, columnasSeleccionadas ?? new List<string>()) };
            Button abrir = new Button { Text = "Abrir archivo...", Width = 110 };
            Button exportar = new Button { Text = "Exportar", Width = 90 };
            Button importar = new Button { Text = "Importar", Width = 90 };
            Button cancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            abrir.Click += (sender, e) => abrirArchivo();
            exportar.Click += (sender, e) => exportarColumnas();
            importar.Click += (sender, e) => importarColumnas();
            FlowLayoutPanel botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With the flow running right to left the first control sits at the right edge, so
            // Cancelar ends up rightmost and Abrir archivo leftmost.
            botones.Controls.AddRange(new Control[] { cancelar, importar, exportar, abrir });
            Controls.Add(txtColumnas);
            Controls.Add(botones);
            CancelButton = cancelar;
            Text = "Importar / exportar columnas";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(520, 320);
        }

        public ParametrosReportePersonalizado getParametrosReporte()
        {
            return _parametros;
        }

        private List<string> columnas()
        {
            // Splits on the bar and on line breaks, so both the exported one-line form and one
            // column per line are accepted, and trimming removes the spaces of the separator; e.g.
            // "A | B\r\n C" gives A, B, C. Blank pieces are dropped, so an empty box gives an
            // empty list.
            return txtColumnas.Text.Split(new[] { '|', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
        }

        private void abrirArchivo()
        {
            using (OpenFileDialog dialogo = new OpenFileDialog { Filter = "Texto (*.txt)|*.txt" })
            {
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                    txtColumnas.Text = File.ReadAllText(dialogo.FileName);
            }
        }

        private void exportarColumnas()
        {
            using (SaveFileDialog dialogo = new SaveFileDialog { Filter = "Texto (*.txt)|*.txt", FileName = "columnas.txt" })
            {
                // Cancelling the save dialog leaves this form open and the parameters unchanged.
                if (dialogo.ShowDialog(this) != DialogResult.OK)
                    return;
                // Writes the parsed list rather than the raw box text, so line breaks typed in the
                // box become separators in the file.
                File.WriteAllText(dialogo.FileName, string.Join(SEPARADOR, columnas()));
            }
            _parametros = new ParametrosReportePersonalizado().addIsExportar(true).addListaColumnasImportadas(columnas());
            // Setting DialogResult on a modal form closes it, so the caller reads
            // getParametrosReporte after ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }

        private void importarColumnas()
        {
            // No file is read here: the columns come from the box, which Abrir archivo may have
            // filled.
            _parametros = new ParametrosReportePersonalizado().addIsImportar(true).addListaColumnasImportadas(columnas());
            DialogResult = DialogResult.OK;
        }
    }
}
