/*
 * Shows a borderless modal error notice with the caller's message in its gray body label. The
 * static confirmacionForm strips the validation prefix, shows the form and blocks until Aceptar
 * closes it. No Load handler is wired, so the fade components are never started from this code.
 */
using System;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;

namespace TalleVex.src.Formularios.Notificacion
{
    public partial class FormNotificacionConsultaError : Form
    {
        public FormNotificacionConsultaError(string mensaje)
        {
            InitializeComponent();
            lbMensaje.Text = mensaje;
        }

        public static void confirmacionForm(string mensaje)
        {

            // Replace removes every occurrence of the prefix, not only a leading one. A null
            // mensaje throws before any form is created.
            FormNotificacionConsultaError form = new FormNotificacionConsultaError(mensaje.Replace("Validation failed:",""));
            form.ShowDialog();
            
        }

        private void bunifuFlatButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
