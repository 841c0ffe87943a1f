using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Notificacion
{
    /// <summary>
    /// Warns that one or more RFCs are on the SAT black list (69-B). The list of RFCs is shown under
    /// the message; "Ver detalle" opens the black-list record of the selected RFC.
    /// </summary>
    public class FormNotificacionListaNegra : Form
    {
        private readonly IDbConnection _connection;
        private readonly Label lbMensaje;
        private readonly ListBox lbRFCs;
        private readonly Button btnDetalle;
        private readonly Button btnAceptar;

        public FormNotificacionListaNegra(IDbConnection connection)
        {
            _connection = connection;
            lbMensaje = new Label { Dock = DockStyle.Top, Height = 70, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Calibri", 11F) };
            lbRFCs = new ListBox { Dock = DockStyle.Fill };
            btnDetalle = new Button { Text = "Ver detalle", Dock = DockStyle.Left, Width = 120 };
            btnAceptar = new Button { Text = "Aceptar", Dock = DockStyle.Right, Width = 120, DialogResult = DialogResult.OK };
            Panel botones = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            botones.Controls.Add(btnDetalle);
            botones.Controls.Add(btnAceptar);
            // Docking works from the last-added control back, so the panel and the label take
            // their edges first and the list fills only what is left.
            Controls.Add(lbRFCs);
            Controls.Add(lbMensaje);
            Controls.Add(botones);
            btnDetalle.Click += (sender, e) => verDetalle();
            AcceptButton = btnAceptar;
            Text = "Lista negra";
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(440, 320);
        }

        /// <summary>
        /// A single RFC goes through the same list path.
        /// </summary>
        public void confirmacionRFCForm(string mensaje, string rfc)
        {
            confirmacionListForm(mensaje, new List<string> { rfc });
        }

        public void confirmacionListForm(string mensaje, List<string> rfcs)
        {
            lbMensaje.Text = mensaje;
            lbRFCs.Items.Clear();
            foreach (string rfc in rfcs)
                lbRFCs.Items.Add(rfc);
            // The first RFC is preselected so Ver detalle works without a click. With an empty
            // list nothing is selected and Ver detalle does nothing.
            if (lbRFCs.Items.Count > 0)
                lbRFCs.SelectedIndex = 0;
            // Modal: returns once Aceptar or the close box dismisses it.
            ShowDialog();
        }

        private void verDetalle()
        {
            if (lbRFCs.SelectedItem == null)
                return;
            using (var detalle = new TalleVex.Formularios.BlackList.FormListoBlacList(_connection, lbRFCs.SelectedItem.ToString()))
            {
                // Owned by this dialog, so the detail window stays above it.
                detalle.ShowDialog(this);
            }
        }
    }
}
