using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Pagos.Reportes
{
    /// <summary>
    /// Payments settings: whether the tolerance interval applies when a payment is compared with
    /// its amount due, and that interval. Guardar writes them to the settings file.
    /// </summary>
    public class FormsConfiguracionPagos : Form
    {
        private readonly Configuracion _configuracion;
        private readonly CheckBox cbIntervalo;
        private readonly NumericUpDown nudIntervalo;

        public FormsConfiguracionPagos(IDbConnection connection, Configuracion configuracion, Form formPagos)
        {
            _configuracion = configuracion;
            // Owner makes CenterParent place the dialog over the payments window and keeps it
            // above it.
            Owner = formPagos;
            // Stored as text: only the exact "true" checks the box; any other value shows it
            // unchecked.
            cbIntervalo = new CheckBox { Text = "Aplicar intervalo de tolerancia", Location = new Point(12, 12), AutoSize = true, Checked = configuracion.SettingsPagos.isConfiguracion == "true" };
            // The value must lie between 0 and 1000000 or the Value setter throws; a null string
            // converts to 0.
            nudIntervalo = new NumericUpDown { Location = new Point(12, 40), Width = 120, DecimalPlaces = 2, Maximum = 1000000, Value = Convert.ToDecimal(configuracion.SettingsPagos.Intervalo) };
            Button guardar = new Button { Text = "Guardar", Location = new Point(116, 76) };
            Button cancelar = new Button { Text = "Cancelar", Location = new Point(197, 76), DialogResult = DialogResult.Cancel };
            guardar.Click += (sender, e) => guardarConfiguracion();
            Controls.AddRange(new Control[] { cbIntervalo, nudIntervalo, guardar, cancelar });
            AcceptButton = guardar;
            CancelButton = cancelar;
            Text = "Configuración de pagos";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(286, 112);
        }

        private void guardarConfiguracion()
        {
            // Changes the caller's shared Configuracion in place; Cancelar leaves it untouched.
            _configuracion.SettingsPagos.isConfiguracion = cbIntervalo.Checked ? "true" : "false";
            // Invariant culture writes a point as the decimal separator whatever the Windows
            // locale.
            _configuracion.SettingsPagos.Intervalo = nudIntervalo.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            IConfiguracionService configuracionService = new ConfiguracionService();
            // The whole Configuracion object is passed to save, not only the payments section.
            configuracionService.save(_configuracion);
            DialogResult = DialogResult.OK;
        }
    }
}
