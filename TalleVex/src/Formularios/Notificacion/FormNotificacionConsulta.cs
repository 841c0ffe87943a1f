/*
 * Shows a borderless, always-on-top modal notice with the caller's message in its gray body label,
 * while the bold heading keeps its designer text. The static confirmacionForm builds the form,
 * shows it and blocks until Aceptar calls Close. On load, the form is handed to the fade
 * transition component.
 */
using System;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;


namespace TalleVex.src.Formularios.Notificacion
{
    public partial class FormNotificacionConsulta : Form
    {
        public FormNotificacionConsulta(string mensaje)
        {
            InitializeComponent();
            // This must run after InitializeComponent, which is what creates lbMensaje.
            lbMensaje.Text = mensaje;
        }

        private void FormNotificacionConsulta_Load(object sender, EventArgs e)
        {
            this.esclarecerForm.ShowAsyc(this);
        }

        public static void confirmacionForm(string mensaje)
        {
            FormNotificacionConsulta form = new FormNotificacionConsulta(mensaje);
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
