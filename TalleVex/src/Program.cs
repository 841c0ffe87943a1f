using Negocio;
using System;
using System.Data;
using System.Windows.Forms;
using TalleVex.src.Formularios.Loggin;

namespace TalleVex
{
    internal static class Program
    {
        /// <summary>
        /// Starts the program (settings, folders, database and schema), then shows the sign-in until
        /// it succeeds or is closed; the main window opens only when the sign-in succeeds.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Startup startup = new Startup(null);
            startup.init();
            IDbConnection connection = startup.getConnection();

            Form1 form1 = new Form1(connection, Startup.Configuracion);
            using (FormLogginCSNuevo login = new FormLogginCSNuevo(connection, form1))
            {
                // A refused attempt closes the sign-in with Yes: it opens again for another try
                // (with no result yet, so that closing it ends the program).
                DialogResult resultado;
                do
                {
                    login.DialogResult = DialogResult.None;
                    resultado = login.ShowDialog();
                }
                while (resultado == DialogResult.Yes);
                if (resultado == DialogResult.OK)
                {
                    Application.Run(form1);
                }
            }
        }
    }
}
