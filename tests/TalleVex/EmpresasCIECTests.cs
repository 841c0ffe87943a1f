using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common.src.Utilerias.Security;
using global::TalleVex;
using Negocio;
using src.Negocio.Servicio;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class EmpresasCIECTests
    {
        /// <summary>
        /// Descargas › Empresas CIEC: a company whose CIEC the download service refuses is not stored
        /// and the notice says so; with its right CIEC it is stored, with the encrypted CIEC the CIEC
        /// download reads, and listed with the CIEC credential; once the window closes, the listings'
        /// company lists offer it.
        /// </summary>
        [Fact]
        public void RegistraLaEmpresaConSuCIECYLaLista()
        {
            SynchronizationContext anterior = SynchronizationContext.Current;
            var cola = new ColaDeMensajes();
            IDbConnection conexion = PantallaCIEC.Arrancar("ciec_empresas");
            try
            {
                using (var gateway = new GatewayCIEC("EKU9003173C9", "ciec-eku"))
                using (var dialogos = new Dialogos())
                using (var form1 = new Form1(conexion, Startup.Configuracion))
                {
                    form1.Show();
                    Form empresas = PantallaCIEC.Abrir(form1, "Empresas CIEC");
                    ListView lista = PantallaCIEC.Control<ListView>(empresas, "lwEmpresas");
                    PantallaCIEC.Escribir(empresas, "txtRFC", "EKU9003173C9");
                    PantallaCIEC.Escribir(empresas, "txtRazonSocial", "ESCUELA KEMPER URGATE");
                    string[] intentos = { "otra", "ciec-eku" };
                    for (int i = 0; i < intentos.Length; i++)
                    {
                        string ciec = intentos[i];
                        PantallaCIEC.Escribir(empresas, "txtPassword", ciec);
                        PantallaCIEC.Escribir(empresas, "txtRepetirPassword", ciec);
                        // Registrar awaits the check and continues on this thread, as on the window's.
                        SynchronizationContext.SetSynchronizationContext(cola);
                        PantallaCIEC.Control<Button>(empresas, "btRegistrar").PerformClick();
                        PantallaCIEC.Esperar(() => dialogos.Mensajes.Count + lista.Items.Count == i + 1, cola);
                    }

                    Assert.Equal("El RFC o la contraseña CIEC de la empresa no son correctos", Assert.Single(dialogos.Mensajes));
                    ListViewItem fila = Assert.Single(lista.Items.Cast<ListViewItem>());
                    Assert.Equal("EKU9003173C9|ESCUELA KEMPER URGATE|CIEC", $"{fila.SubItems[2].Text}|{fila.SubItems[3].Text}|{fila.SubItems[4].Text}");
                    Assert.Equal("ciec-eku", EncryptAESHelp.DecryptKey(new EmpresaDalrozoService(conexion, Startup.Configuracion).get("EKU9003173C9").Password));
                    Assert.Equal(2, gateway.Requests.Count(r => r.Url.AbsolutePath == "/v2/v2/auth"));
                    empresas.Close();
                    Assert.All(form1.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().SelectMany(p => p.Controls.Find("cbEmpresa", true)),
                        c => Assert.Contains("EKU9003173C9", ((ComboBox)c).Items.Cast<object>()));
                    PantallaCIEC.Cerrar(form1);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(anterior);
            }
        }
    }
}
