using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.Loggin
{
    /// <summary>
    /// Settings reachable from the login screen: the database server the program connects to
    /// (engine, host, port, database, user, password), edited on a copy. Guardar keeps them, the
    /// password encrypted as the file holds it, and writes them to the settings file; they take
    /// effect on the next start. Cancelar leaves the settings as they were.
    /// </summary>
    public class FormConfiguracion : Form
    {
        private readonly Configuracion _configuracion;
        private readonly IConfiguracionService _configuracionService;

        public FormConfiguracion(IDbConnection connection, string token, Form1 form1, IConfiguracionService configuracionService)
        {
            _configuracion = Startup.Configuracion;
            _configuracionService = configuracionService ?? new ConfiguracionService();
            Server servidor = Newtonsoft.Json.JsonConvert.DeserializeObject<Server>(Newtonsoft.Json.JsonConvert.SerializeObject(_configuracion.Server));
            PropertyGrid pgServer = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = servidor, ToolbarVisible = false };
            FlowLayoutPanel botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            Button guardar = new Button { Text = "Guardar", Width = 90 };
            guardar.Click += (sender, e) =>
            {
                servidor.Password = EncryptAESHelp.EncryptKey(servidor.Password2);
                _configuracion.Server = servidor;
                _configuracionService.save(_configuracion);
                DialogResult = DialogResult.OK;
            };
            botones.Controls.Add(cancelar);
            botones.Controls.Add(guardar);
            Controls.Add(pgServer);
            Controls.Add(botones);
            CancelButton = cancelar;
            Text = "Configuración";
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 340);
        }
    }
}
