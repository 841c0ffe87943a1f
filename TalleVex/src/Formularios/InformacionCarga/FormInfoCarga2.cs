using Common.src.Enum;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.InformaciónCarga
{
    /// <summary>
    /// Waiting window shown by DoWorkerFormInfoCarga while a long task runs; it shows the last
    /// message the worker passes in.
    /// </summary>
    public class FormInfoCarga2 : Form
    {
        private readonly Label lbMensaje;
        private readonly ProgressBar progressBar;

        public FormInfoCarga2(TipoLog tipoLog)
        {
            TipoLog = tipoLog;
            lbMensaje = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Calibri", 11F) };
            progressBar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 12 };
            Controls.Add(lbMensaje);
            Controls.Add(progressBar);
            // No title bar or close box, so the window is closed from code by whoever shows it.
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(420, 110);
        }

        public TipoLog TipoLog { get; }

        /// <summary>
        /// Set and read by the caller; this form does not use it itself.
        /// </summary>
        public string NombreLogTemporal { get; set; }

        public string MensajeTimer
        {
            get { return lbMensaje.Text; }
            set
            {
                // Assigning only on change avoids repainting when the worker reports the same
                // message again.
                if (lbMensaje.Text != value)
                    lbMensaje.Text = value;
            }
        }
    }
}
