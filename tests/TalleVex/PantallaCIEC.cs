using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Common.src.Model.DrariVex;
using Common.src.Utilerias.Security;
using global::TalleVex;
using global::TalleVex.src.Formularios.Folio;
using global::TalleVex.src.Formularios.Notificacion;
using Negocio;
using Negocio.src.Servicio.DrariVex;
using Newtonsoft.Json.Linq;
using Tests.Clients;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>
    /// The CIEC screens as a user reaches them: the program started on its own database and
    /// folders, behind the stored sign-in, and the main window's menu; the modal notices and the
    /// related-folio dialog are answered as a user would.
    /// </summary>
    internal static class PantallaCIEC
    {
        internal const string Contrato = "AAA010101AAA";

        /// <summary>
        /// Settings under {temp}/{baseDatos} (Server, the download folders, and the extra YAML given),
        /// then what a successful sign-in stores.
        /// </summary>
        internal static IDbConnection Arrancar(string baseDatos, string extras = "")
        {
            MySql.Data.MySqlClient.MySqlConnection.ClearAllPools();
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            Directory.CreateDirectory(raiz);
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n" +
                "Storage:\n" +
                $"  PathConfig: {raiz}\n  PathXMLs: {Path.Combine(raiz, "XMLs")}\n" +
                $"  PathZIP: {Path.Combine(raiz, "ZIP")}\n  PathTemp: {Path.Combine(raiz, "temp")}\n" + extras);
            var startup = new Startup(raiz);
            startup.init();
            IDbConnection conexion = startup.getConnection();
            new AutenticacionService(conexion, Startup.Configuracion).add(new AutenticacionModel
            {
                RFC = Contrato,
                Password = EncryptAESHelp.EncryptKey("contrasena"),
                Token = EncryptAESHelp.EncryptKey("token")
            });
            return conexion;
        }

        /// <summary>Clicks the main window's option and returns the window it opened.</summary>
        internal static Form Abrir(Form1 form1, string opcion)
        {
            form1.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.OfType<ToolStripMenuItem>())
                .Single(o => o.Text == opcion).PerformClick();
            return form1.OwnedForms.Last();
        }

        /// <summary>Disposes the window and the windows it opened.</summary>
        internal static void Cerrar(Form form)
        {
            foreach (Form abierta in form.OwnedForms)
                Cerrar(abierta);
            form.Dispose();
        }

        internal static T Control<T>(Form form, string nombre) where T : Control
        {
            return (T)form.Controls.Find(nombre, true).Single();
        }

        internal static void Escribir(Form form, string nombre, string texto)
        {
            Control<Control>(form, nombre).Text = texto;
        }

        /// <summary>
        /// Waits for the condition, handling the window's messages and the continuations of its
        /// awaited calls (ColaDeMensajes) meanwhile.
        /// </summary>
        internal static void Esperar(Func<bool> condicion, ColaDeMensajes cola = null, int segundos = 60)
        {
            DateTime limite = DateTime.Now.AddSeconds(segundos);
            while (!condicion())
            {
                Assert.True(DateTime.Now < limite, "The screen did not finish in time");
                Application.DoEvents();
                cola?.Ejecutar();
                Thread.Sleep(50);
            }
        }
    }

    /// <summary>
    /// The test thread's stand-in for the window's message loop as the place where an awaited call
    /// of a handler continues, set just before the handler runs: Mono's
    /// WindowsFormsSynchronizationContext (which the windows install) posts to the thread of the
    /// first window it served, which need not be this test's.
    /// </summary>
    internal sealed class ColaDeMensajes : SynchronizationContext
    {
        private readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>> _pendientes = new System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            _pendientes.Enqueue(Tuple.Create(d, state));
        }

        public void Ejecutar()
        {
            while (_pendientes.TryDequeue(out Tuple<SendOrPostCallback, object> pendiente))
                pendiente.Item1(pendiente.Item2);
        }
    }

    /// <summary>
    /// Answers the modal windows of the screens while they are open, as the user would: reads and
    /// closes each error notice, and accepts the folios offered by FormFoliosRelacionados.
    /// </summary>
    internal sealed class Dialogos : IDisposable
    {
        public readonly List<string> Mensajes = new List<string>();
        public readonly List<string> FoliosOfrecidos = new List<string>();
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 200 };

        public Dialogos()
        {
            _timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (form is FormNotificacionConsultaError)
                    {
                        Mensajes.Add(form.Controls.Find("lbMensaje", true).Single().Text);
                        form.Close();
                    }
                    else if (form is FormFoliosRelacionados)
                    {
                        FoliosOfrecidos.AddRange(form.Controls.OfType<CheckedListBox>().Single().Items.Cast<object>().Select(x => x.ToString()));
                        form.Controls.OfType<Button>().Single(b => b.Text == "Aceptar").PerformClick();
                    }
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    /// <summary>
    /// The CIEC download gateway (SOLSAREN_URL) on this machine, answering from the test's CFDI XMLs
    /// for one company and its CIEC: a search keeps the XMLs where the company is issuer or receiver
    /// (by its type), dated in its range and, when given, with that counterpart RFC; a folio search
    /// keeps the XMLs of those folios. Progress, summary, pages, XMLs and the ZIP are computed from
    /// what the search kept; a wrong RFC or CIEC ends in FALLO_AUTENTICACION. The licence host
    /// (DRARIVEX_URL) refuses, as its stand-in does.
    /// </summary>
    internal sealed class GatewayCIEC : IDisposable
    {
        private readonly string _rfc;
        private readonly string _ciec;
        private readonly List<XDocument> _cfdis;
        private readonly Dictionary<string, List<XDocument>> _consultas = new Dictionary<string, List<XDocument>>();
        private readonly LocalServer _servidor;
        private readonly LocalServer _licencias;
        private int _busquedas;

        public List<LocalServer.Seen> Requests => _servidor.Requests;

        public GatewayCIEC(string rfc, string ciec, params string[] xmls)
        {
            _rfc = rfc;
            _ciec = ciec;
            _cfdis = xmls.Select(XDocument.Parse).ToList();
            _servidor = new LocalServer("SOLSAREN_URL", responder);
            _licencias = new LocalServer("DRARIVEX_URL", r => LocalServer.Answer(400, "{\"error\":\"Usuario o password incorrecto\"}"));
        }

        /// <summary>A query made earlier (elsewhere) and kept at the gateway under its UUID.</summary>
        public void Consulta(string folio, params string[] uuids)
        {
            _consultas[folio] = _cfdis.Where(x => uuids.Contains(uuid(x))).ToList();
        }

        private static string atributo(XDocument xml, string elemento, string nombre)
        {
            return xml.Descendants().First(e => e.Name.LocalName == elemento).Attributes().First(a => a.Name.LocalName == nombre).Value;
        }

        private static string uuid(XDocument xml) => atributo(xml, "TimbreFiscalDigital", "UUID");

        private Tuple<int, byte[]> responder(LocalServer.Seen r)
        {
            string[] ruta = r.Url.AbsolutePath.Trim('/').Split('/');
            JObject cuerpo = r.Method == "POST" ? JObject.Parse(r.Body) : null;
            if (ruta.Last() == "auth")
                return json(new JObject { ["autenticado"] = (string)cuerpo["rfc"] == _rfc && (string)cuerpo["password"] == _ciec });
            if (ruta.Last() == "consultar" || ruta.Last() == "buscadorFolios")
            {
                string folio = "CIEC-" + ++_busquedas;
                _consultas[folio] = (string)cuerpo["rfcContribuyente"] != _rfc || (string)cuerpo["password"] != _ciec ? null
                    : ruta.Last() == "buscadorFolios" ? _cfdis.Where(x => cuerpo["folios"].Values<string>().Contains(uuid(x), StringComparer.OrdinalIgnoreCase)).ToList()
                    : _cfdis.Where(x => coincide(x, cuerpo)).ToList();
                return json(new JObject { ["data"] = new JObject { ["uuid"] = folio, ["idContratacion"] = "C-1", ["contratacion"] = true, ["mensaje"] = "" } });
            }
            if (ruta.Last() == "contabilizar")
                return json(new JObject { ["data"] = new JObject { ["count"] = _consultas[(string)cuerpo["uuid"]].Count.ToString() } });
            if (ruta.Length >= 3 && ruta[1] == "cfdi")
                return Tuple.Create(200, Encoding.UTF8.GetBytes(_consultas[ruta[2]].Single(x => uuid(x) == ruta[3]).ToString()));
            if (ruta.Length < 3 || ruta[1] != "consultas" || !_consultas.ContainsKey(ruta[2]))
                return Tuple.Create(404, new byte[0]);
            List<XDocument> encontrados = _consultas[ruta[2]];
            if (ruta.Length == 3)
                return Tuple.Create(200, zip(encontrados));
            if (ruta[3] == "progreso")
                return json(new JObject { ["estado"] = encontrados == null ? "FALLO_AUTENTICACION" : "COMPLETADO", ["encontrados"] = encontrados?.Count ?? 0 });
            if (ruta[3] == "resumen")
                return json(new JObject { ["total"] = encontrados.Count, ["paginas"] = (encontrados.Count + 99) / 100 });
            return json(new JArray(encontrados.Skip((int.Parse(ruta[3]) - 1) * 100).Take(100).Select(meta)));
        }

        private bool coincide(XDocument xml, JObject consulta)
        {
            string emisor = atributo(xml, "Emisor", "Rfc");
            string receptor = atributo(xml, "Receptor", "Rfc");
            string tipo = (string)consulta["tipo"];
            bool empresa = (tipo != "RECIBIDAS" && emisor == _rfc) || (tipo != "EMITIDAS" && receptor == _rfc);
            string contraparte = emisor == _rfc ? receptor : emisor;
            string rfcBusqueda = (string)consulta["rfcBusqueda"];
            DateTime fecha = DateTime.Parse(atributo(xml, "Comprobante", "Fecha"));
            return empresa && fecha >= consulta.Value<DateTime>("fechaInicio") && fecha <= consulta.Value<DateTime>("fechaFin")
                && (string.IsNullOrEmpty(rfcBusqueda) || rfcBusqueda == contraparte);
        }

        private static JObject meta(XDocument xml)
        {
            return new JObject
            {
                ["folio"] = uuid(xml),
                ["emisor"] = new JObject { ["rfc"] = atributo(xml, "Emisor", "Rfc"), ["razonSocial"] = atributo(xml, "Emisor", "Nombre") },
                ["receptor"] = new JObject { ["rfc"] = atributo(xml, "Receptor", "Rfc"), ["razonSocial"] = atributo(xml, "Receptor", "Nombre") },
                ["PACCertificador"] = new JObject { ["rfc"] = atributo(xml, "TimbreFiscalDigital", "RfcProvCertif") },
                ["fechaEmision"] = atributo(xml, "Comprobante", "Fecha"),
                ["fechaCertificacion"] = atributo(xml, "TimbreFiscalDigital", "FechaTimbrado"),
                ["total"] = double.Parse(atributo(xml, "Comprobante", "Total"), System.Globalization.CultureInfo.InvariantCulture),
                ["tipo"] = atributo(xml, "Comprobante", "TipoDeComprobante"),
                ["status"] = "Vigente",
                ["url"] = ""
            };
        }

        private static byte[] zip(IEnumerable<XDocument> xmls)
        {
            using (var memoria = new MemoryStream())
            {
                using (var archivo = new ZipArchive(memoria, ZipArchiveMode.Create))
                    foreach (XDocument xml in xmls)
                        using (var escritor = new StreamWriter(archivo.CreateEntry(uuid(xml) + ".xml").Open(), new UTF8Encoding(false)))
                            xml.Save(escritor);
                return memoria.ToArray();
            }
        }

        private static Tuple<int, byte[]> json(JToken respuesta)
        {
            return Tuple.Create(200, Encoding.UTF8.GetBytes(respuesta.ToString()));
        }

        public void Dispose()
        {
            _servidor.Dispose();
            _licencias.Dispose();
        }
    }
}
