using Common.src.Model.Configuraciones;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Reporteador
{
    /// <summary>
    /// Asks for the name under which the custom report is kept as a preset. A blank name or one
    /// already in the preset list is refused; Cancelar leaves DialogResult at Cancel.
    /// </summary>
    public class GuardarReporteForm : Form
    {
        private readonly Configuracion _configuracion;
        private readonly TextBox txtNombre;

        public GuardarReporteForm(IDbConnection connection, Configuracion configuracion, string nombreReporte)
        {
            _configuracion = configuracion;
            txtNombre = new TextBox { Text = nombreReporte ?? "", Location = new Point(12, 36), Width = 300 };
            Button guardar = new Button { Text = "Guardar", Location = new Point(156, 70) };
            Button cancelar = new Button { Text = "Cancelar", Location = new Point(237, 70), DialogResult = DialogResult.Cancel };
            guardar.Click += (sender, e) => guardarNombre();
            Controls.Add(new Label { Text = "Nombre del reporte", Location = new Point(12, 12), AutoSize = true });
            Controls.Add(txtNombre);
            Controls.Add(guardar);
            Controls.Add(cancelar);
            // Guardar has no DialogResult of its own, so Enter runs the checks before the dialog
            // closes.
            AcceptButton = guardar;
            CancelButton = cancelar;
            Text = "Guardar reporte";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(326, 106);
        }

        /// <summary>
        /// The caller reads the name, trimmed, after the dialog closes with OK.
        /// </summary>
        public string getNombreReporte()
        {
            return txtNombre.Text.Trim();
        }

        private void guardarNombre()
        {
            string nombre = getNombreReporte();
            // An empty or all-blank name is refused, and the dialog stays open.
            if (nombre.Length == 0)
            {
                MessageBox.Show("Escriba el nombre del reporte.");
                return;
            }
            // The chain gives null when the settings, the custom-report section or the list is
            // missing. In that case "== true" is false and the name is accepted.
            if (_configuracion?.ReportePersonalizadoExcel?.ListaNombresReportesPredefinidos?.Contains(nombre) == true)
            {
                MessageBox.Show("Ya existe un reporte con ese nombre.");
                return;
            }
            // The only place that closes the dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
