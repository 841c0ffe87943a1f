using Common.src.Enum;
using Negocio;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Reporteador
{
    /// <summary>
    /// Report options of the related-CFDI screen: the output folder (the listings report folder of
    /// the settings) and the format.
    /// </summary>
    public class FormReporteadorCFDIRelacionado : Form
    {
        private readonly OpcionesReporte _opciones;

        public FormReporteadorCFDIRelacionado()
        {
            // Null settings or a null report section leave the folder box empty, since
            // OpcionesReporte turns null into "".
            _opciones = new OpcionesReporte(this, Startup.Configuracion?.Reporte?.PathReporteListados);
            Text = "Reporte de CFDIs relacionados";
        }

        /// <summary>
        /// Only the format and the folder go into the builder; this dialog adds no report type.
        /// </summary>
        public global::Reporteador.src.ParametrosBuilder getParametrosReporte()
        {
            return new global::Reporteador.src.ParametrosBuilder()
                .addTipoFormato(_opciones.TipoFormato)
                .addPath(_opciones.Path);
        }
    }

    /// <summary>
    /// Folder and format controls shared by the small report dialogs; Generar closes with OK.
    /// </summary>
    internal class OpcionesReporte
    {
        private readonly TextBox txtPath;
        private readonly RadioButton rbXlsx;

        /// <summary>
        /// alto is extra height in pixels added above the buttons. For example, alto 30 moves
        /// Generar and Cancelar to y 126 and makes the client area 132 + 30 = 162 high.
        /// </summary>
        public OpcionesReporte(Form form, string path, int alto = 0)
        {
            txtPath = new TextBox { Text = path ?? "", Location = new Point(12, 32), Width = 300 };
            Button examinar = new Button { Text = "...", Location = new Point(318, 31), Width = 34 };
            rbXlsx = new RadioButton { Text = "xlsx", Checked = true, Location = new Point(12, 64), AutoSize = true };
            RadioButton rbCsv = new RadioButton { Text = "csv", Location = new Point(80, 64), AutoSize = true };
            // Closes with OK without checking that the folder exists or is filled in.
            Button generar = new Button { Text = "Generar", Location = new Point(196, 96 + alto), DialogResult = DialogResult.OK };
            Button cancelar = new Button { Text = "Cancelar", Location = new Point(277, 96 + alto), DialogResult = DialogResult.Cancel };
            examinar.Click += (sender, e) =>
            {
                using (FolderBrowserDialog dialogo = new FolderBrowserDialog())
                {
                    if (dialogo.ShowDialog(form) == DialogResult.OK)
                        txtPath.Text = dialogo.SelectedPath;
                }
            };
            form.Controls.AddRange(new Control[] { new Label { Text = "Carpeta del reporte", Location = new Point(12, 10), AutoSize = true }, txtPath, examinar, rbXlsx, rbCsv, generar, cancelar });
            form.AcceptButton = generar;
            form.CancelButton = cancelar;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(366, 132 + alto);
        }

        public string Path => txtPath.Text;

        /// <summary>
        /// Only two radio buttons exist, so anything other than xlsx means CSV.
        /// </summary>
        public TipoFormatoReporte TipoFormato => rbXlsx.Checked ? TipoFormatoReporte.XLSX : TipoFormatoReporte.CSV;
    }
}
