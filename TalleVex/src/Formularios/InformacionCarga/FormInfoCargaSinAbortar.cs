using Common.src.Enum;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.InformaciónCarga
{
    /// <summary>
    /// Waiting window shown by DoWorkerFormInfoCargaSinAbortar: like FormInfoCarga2 it shows the
    /// worker's last message, and it offers no button to abort the task.
    /// </summary>
    public class FormInfoCargaSinAbortar : Form
    {
        private readonly Label lbMensaje;
        private readonly ProgressBar progressBar;

        /// <summary>
        /// Same layout as FormInfoCarga2; it has no control that touches the token source or the
        /// worker.
        /// </summary>
        public FormInfoCargaSinAbortar(TipoLog tipoLog)
        {
            TipoLog = tipoLog;
            lbMensaje = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Calibri", 11F) };
            progressBar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 12 };
            Controls.Add(lbMensaje);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(420, 110);
        }

        public TipoLog TipoLog { get; }

        public string NombreLogTemporal { get; set; }

        /// <summary>
        /// Held only for the caller. Nothing in this form cancels the token.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }

        /// <summary>
        /// Held only for the caller. This form never starts or stops the worker.
        /// </summary>
        public BackgroundWorker BackgroundWorker { get; set; }

        public string MensajeTimer
        {
            get { return lbMensaje.Text; }
            set
            {
                // Assigning only on change avoids repainting when the worker repeats its message.
                if (lbMensaje.Text != value)
                    lbMensaje.Text = value;
            }
        }
    }
}
