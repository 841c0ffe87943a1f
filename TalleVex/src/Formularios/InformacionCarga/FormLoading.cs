using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.Formularios
{
    /// <summary>
    /// Small "loading" window shown by DoWorkerFormLoading with the worker's last message.
    /// </summary>
    public class FormLoading : Form
    {
        private readonly Label lbMensaje;

        public FormLoading()
        {
            lbMensaje = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Calibri", 11F) };
            Controls.Add(lbMensaje);
            // Borderless, topmost and off the taskbar, so only code closes it.
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(320, 80);
        }

        public string MensajeTimer
        {
            get { return lbMensaje.Text; }
            set
            {
                // Assigning only on change avoids repainting on repeated messages.
                if (lbMensaje.Text != value)
                    lbMensaje.Text = value;
            }
        }
    }
}
