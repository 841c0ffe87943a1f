/*
 * Builds the main window in code: a menu whose items open the other screens, one tab for each CFDI
 * listing plus a black-list tab, and a tool strip whose actions work on the listing shown. Each
 * listing tab carries a Listado object in its Tag, which holds the listing's combos, its current
 * search and the delegates that fill it or act on it; every action finds its listing through the
 * selected tab. The mostrar method runs on each tab change and refreshes the shown tab. It also
 * enables only the tool-strip actions whose predicate accepts that listing. Every listing search
 * also becomes _busqueda, which the report jobs copy.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Configuraciones;
using Common.src.Model.DrariVex;
using Common.src.Model.Metadata;
using Common.src.Model.Parametros;
using Common.src.Model.PDF;
using Negocio.Servicio;
using Negocio.src.Servicio;
using Negocio.src.Servicio.BlackList;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.src.Servicio.DrariVex;
using Negocio.src.Servicio.Empresas_;
using Negocio.src.Servicio.Listados;
using Negocio.src.Servicio.PDF;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TalleVex.src.Formularios.Catalogos;
using TalleVex.src.Formularios.CFDI_Relacionado;
using TalleVex.src.Formularios.Configuraciones;
using TalleVex.src.Formularios.Documento_SAT;
using TalleVex.src.Formularios.Generardor_Consultas;
using TalleVex.src.Formularios.Pagos;
using TalleVex.src.Formularios.Reporteador;
using TalleVex.src.Formularios.WS_SAT;
using TalleVex.src.Impl.FormReporte.ListViewItemProcesar.BlackList;
using TalleVex.src.Impl.Forms.BusquedaAvanzadaListado;
using TalleVex.src.Impl.Forms.ListViewItemProcesar.Retencion;
using TalleVex.src.Impl.Forms.PanelBusquedaAvanzada;
using TalleVex.src.Impl.Forms.ViewModelListaNegra.Local;
using TalleVex.src.Impl.Forms.ViewModelListaNegra.Retencion;
using TalleVex.src.Impl.Forms.ViewModelListaNegra.SAT;
using TalleVex.src.Impl.Forms.ViewModelListaNegra.Todos;
using TalleVex.src.Impl.Forms.ViewModelStatus.Todos;
using TalleVex.src.Impl.ListViewItemProcesar;
using TalleVex.src.Impl.Status;
using TalleVex.src.Impl.Status.Local;
using TalleVex.src.Utilerias;

namespace TalleVex
{
    /// <summary>
    /// Main window, opened after a successful sign-in: its menu opens each screen of the program
    /// with the connection and the configuration of the start; its tabs hold the CFDI listings (SAT,
    /// local, all, withholdings) and the stored black list, and its tool bar starts the jobs on the
    /// listing shown.
    /// </summary>
    public partial class Form1 : Form
    {
        private readonly IDbConnection _connection;
        /// <summary>
        /// The monitor window writes its settings into this object and saves the whole object when
        /// it closes.
        /// </summary>
        private readonly Configuracion _configuracion;
        /// <summary>The search of the listing shown (company RFC, dates, origin); the jobs started from the listing take it.</summary>
        private ParametrosBusquedaSQL _busqueda = new ParametrosBusquedaSQL();
        /// <summary>The e.firma requests being processed, shared by every opening of the e.firma screen.</summary>
        private readonly List<string> _uuidProcesandos = new List<string>();
        /// <summary>One tab a listing; the tab of a CFDI listing holds its <see cref="Listado"/> in Tag.</summary>
        private readonly TabControl _pestanas = new TabControl { Dock = DockStyle.Fill };
        /// <summary>
        /// The lista method puts a hidden zero-width column before these seven.
        /// </summary>
        private readonly ListView _listaNegra = lista("N°", "RFC", "Razón social", "Tipo de persona", "Id", "Estatus SAT", "LCO");
        /// <summary>
        /// Holds drop-downs whose items keep in Tag a predicate over Listado; mostrar uses it to
        /// enable or disable each item.
        /// </summary>
        private readonly ToolStrip _acciones = new ToolStrip();

        public Form1(IDbConnection connection, Configuracion configuracion)
        {
            _connection = connection;
            _configuracion = configuracion;

            MenuStrip menu = new MenuStrip();
            // The token is read at each click, so a sign-in stored later is used. The same
            // _uuidProcesandos list goes to every opening.
            menu.Items.Add(grupo("Descargas",
                opcion("Descarga masiva con e.firma", () => new FormListadoWSSAT(_connection, tokenSesion(), _uuidProcesandos)),
                opcion("Empresas CIEC", empresasCIEC),
                opcion("Descarga CIEC", consultaCIEC),
                opcion("Historial de consultas CIEC", () => new HistorialConsultasForm(_connection)),
                opcion("Documentos del SAT", () => new DocumentoSATForm(_connection))));
            menu.Items.Add(grupo("Comprobantes",
                opcion("Recepción de pagos", () => new FormRecepcionPagos(_connection)),
                opcion("CFDIs relacionados", () => new CFDIRelacionadoForm(_connection)),
                opcionDialogo("Importar XML locales...", importarXMLLocales)));
            menu.Items.Add(grupo("Reportes",
                opcionDialogo("Reporteador...", reporteador),
                opcionDialogo("Reporte personalizado...", reportePersonalizado),
                opcionDialogo("Reporte de clientes...", () => reporteCatalogo(TipoCatalogo.Cliente)),
                opcionDialogo("Reporte de proveedores...", () => reporteCatalogo(TipoCatalogo.Proveedor))));
            menu.Items.Add(grupo("Catálogos",
                opcion("Empleados", () => new FormEmpleadosCatalogos(_connection, _configuracion)),
                opcion("Logos", () => new FormLogosCatalogos(_connection, _configuracion))));
            menu.Items.Add(grupo("Configuración",
                opcion("Monitor", monitor),
                opcion("Bloqueo", () => ventana("Bloqueo", new CUBloqueo()))));
            // importarRespaldoV2 already has the (sender, e) shape, so it is passed as the click
            // handler directly.
            menu.Items.Add(grupo("Respaldo",
                new ToolStripMenuItem("Importar respaldo V2...", null, importarRespaldoV2)));

            // The celda method finds cells by header text, so the headers "UUID", "RFC emisor",
            // "RFC receptor", "Total", "Estatus" and "Movimiento" must stay spelled exactly as
            // here for the tool-strip actions to read the selected row.
            listado("SAT", TipoProcedencia.LISTADO_SAT, "1", PanelBusquedaAvanzadaSAT.handle, PanelBusquedaAvanzadaSAT.handleMas, PanelBusquedaAvanzadaSAT.handleMenos, BusquedaAvanzadaListadosUtil.convertListadoSAT,
                new Listado
                {
                    Llenar = (lw, p) => new ListViewSAT().read(lw, new CFDISATService(_connection, _configuracion).findAllWhereFull(p)),
                    Estatus = (e, p, t) => new StatusSATViewModel(e, _connection, p).checkTipoBusquedaStatus(t),
                    ListaNegra = (l, p) => new ListaNegraViewModelSAT(l, p).procesar(),
                    Resumen = p => new ResumenPDFService(_connection, _configuracion).getAllComprobanteSAT(p),
                },
                "Validez", "N°", "Movimiento", "Fecha", "Serie", "Folio", "RFC receptor", "Razón social receptor", "Uso CFDI", "RFC emisor", "Razón social emisor", "Versión", "Tipo", "UUID", "Estatus",
                "Método de pago", "Forma de pago", "Condiciones de pago", "Total", "Subtotal", "Retenidos", "Trasladados", "Descuento", "Moneda", "Tipo de cambio", "Fecha de cancelación",
                "CFDI relacionado", "CFDIs relacionados", "Pagos", "Pagos relacionados", "Documentos relacionados", "Origen", "Tipo de dato", "Lista negra", "Tipo de descarga", "Fecha procesado");
            listado("Local", TipoProcedencia.LISTADO_LOCAL, "2", PanelBusquedaAvanzadaLocal.handle, PanelBusquedaAvanzadaLocal.handleMas, PanelBusquedaAvanzadaLocal.handleMenos, BusquedaAvanzadaListadosUtil.convertListadoLocal,
                new Listado
                {
                    Llenar = (lw, p) => new ListViewLocal().read(lw, new CFDILocalService(_connection, _configuracion).findAllWhereFull(p)),
                    Estatus = (e, p, t) => new StatusLocalViewModel(e, _connection, p).checkTipoBusquedaStatus(t),
                    ListaNegra = (l, p) => new ListaNegraViewModelLocal(l, p).procesar(),
                    Resumen = p => new ResumenPDFService(_connection, _configuracion).getAllComprobanteLocal(p),
                },
                "Validez", "N°", "Movimiento", "Fecha", "Serie", "Folio", "RFC receptor", "Razón social receptor", "Uso CFDI", "RFC emisor", "Razón social emisor", "Versión", "Tipo", "UUID",
                "Método de pago", "Forma de pago", "Condiciones de pago", "Total", "Subtotal", "Retenidos", "Trasladados", "Descuento", "Moneda", "Tipo de cambio", "Estatus",
                "CFDI relacionado", "CFDIs relacionados", "Pagos", "Pagos relacionados", "Documentos relacionados", "Lista negra", "Fecha procesado");
            // This listing sets no Resumen, so the PDF summary action is disabled on it. It is the
            // only listing for which "Actualizar datos" is enabled.
            listado("Todos", TipoProcedencia.LISTADO_TODOS, "3", PanelBusquedaAvanzadaTodos.handle, PanelBusquedaAvanzadaTodos.handleMas, PanelBusquedaAvanzadaTodos.handleMenos, BusquedaAvanzadaListadosUtil.convertListadoTodos,
                new Listado
                {
                    Llenar = (lw, p) => new ListViewTodos().read(lw, new CFDITodosService(_connection, _configuracion).findAllWhereFull(p), 1),
                    Estatus = (e, p, t) => new StatusTodosViewModel(e, _connection, p).checkTipoBusquedaStatus(t),
                    ListaNegra = (l, p) => new ListaNegraViewModelTodos(l, p).procesar(),
                },
                "Validez", "N°", "Movimiento", "Fecha", "Serie", "Folio", "RFC receptor", "Razón social receptor", "Uso CFDI", "RFC emisor", "Razón social emisor", "Versión", "Tipo", "UUID", "Estatus",
                "Método de pago", "Forma de pago", "Condiciones de pago", "Total", "Subtotal", "Retenidos", "Trasladados", "Descuento",
                "CFDI relacionado", "CFDIs relacionados", "Pagos", "Pagos relacionados", "Documentos relacionados", "Lista negra", "Origen", "Tipo de dato", "Fecha procesado");
            // This listing sets neither Estatus nor Resumen, so the SAT status and summary actions
            // are disabled here. Its empty headers become zero-width columns in lista. It stores
            // black-list results with origin "1", the same as the SAT listing.
            listado("Retenciones", TipoProcedencia.Retenciones, "1", PanelBusquedaAvanzadaRetencion.handle, PanelBusquedaAvanzadaRetencion.handleMas, PanelBusquedaAvanzadaRetencion.handleMenos, BusquedaAvanzadaListadosUtil.convertListadoRetencion,
                new Listado
                {
                    Llenar = (lw, p) => new ListViewRetencion().read(lw, new RetencionService(_connection, _configuracion).findAllWhereFull(p)),
                    ListaNegra = (l, p) => new ListaNegraViewModelRetencion(l, p).procesar(),
                },
                "Tipo", "N°", "Movimiento", "Fecha", "Serie", "Folio", "RFC receptor", "Razón social receptor", "Nacionalidad", "CURP", "RFC emisor", "Razón social emisor", "Versión", "Clave de retención", "UUID", "Estatus",
                "Mes inicial", "Mes final", "Ejercicio", "Total", "Monto gravado", "Monto exento", "Monto retenido", "Utilidad bimestral", "ISR correspondiente", "", "Fecha de cancelación",
                "", "", "", "", "", "", "", "", "", "Fecha procesado");
            // This runs after the listing tabs are added because it fills the company combo of
            // every tab that holds a Listado.
            empresas();
            // This tab has no Tag, so mostrar finds no Listado for it and shows the stored black
            // list instead of a listing.
            TabPage paginaListaNegra = new TabPage("Lista negra");
            paginaListaNegra.Controls.Add(_listaNegra);
            _pestanas.TabPages.Add(paginaListaNegra);
            _pestanas.SelectedIndexChanged += (sender, e) => mostrar();

            // For every item made with accion, mostrar enables it only when its predicate accepts
            // the shown listing. "Vaciar listados" has no predicate in Tag, so mostrar never
            // changes its state.
            _acciones.Items.AddRange(new ToolStripItem[]
            {
                desplegable("Estatus SAT",
                    accion("Del seleccionado", l => l.Estatus != null, l => estatus(l, TipoBusquedaStatusView.Normal)),
                    accion("De todos", l => l.Estatus != null, l => estatus(l, TipoBusquedaStatusView.Todos))),
                desplegable("Lista negra",
                    accion("Del seleccionado", l => true, l => listaNegra(l, TipoBusquedaListaNegraView.Normal)),
                    accion("De todos", l => true, l => listaNegra(l, TipoBusquedaListaNegraView.Todos))),
                desplegable("PDF",
                    accion("Del seleccionado", l => true, pdf),
                    accion("Resumen", l => l.Resumen != null, l => new ProcessPDF().open(new ParametrosPDF { ParametrosBusquedaSQL = l.Busqueda, MetadataModels = l.Resumen(l.Busqueda), TipoProcedencia = l.Tipo, Connection = _connection }))),
                desplegable("Mantenimiento",
                    accion("Actualizar datos", l => l.Tipo == TipoProcedencia.LISTADO_TODOS, actualizarDatos),
                    new ToolStripMenuItem("Vaciar listados", null, (sender, e) => vaciar())),
            });

            // The fill-docked tabs are added first and the menu last. In WinForms' docking order
            // the menu then takes the top edge, the tool strip sits under it and the tabs fill the
            // rest.
            Controls.Add(_pestanas);
            Controls.Add(_acciones);
            MainMenuStrip = menu;
            Controls.Add(menu);
            Text = "TalleVex";
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1024, 700);
            // This comes after the tool strip is filled because mostrar enables its items; it
            // shows the first tab, the SAT listing.
            mostrar();
        }

        private static ToolStripMenuItem grupo(string texto, params ToolStripItem[] opciones)
        {
            ToolStripMenuItem grupo = new ToolStripMenuItem(texto);
            grupo.DropDownItems.AddRange(opciones);
            return grupo;
        }

        /// <summary>
        /// Each click builds a new form and shows it modeless, owned by this window, so several
        /// copies of a screen can be open at once.
        /// </summary>
        private ToolStripMenuItem opcion(string texto, Func<Form> pantalla)
        {
            return new ToolStripMenuItem(texto, null, (sender, e) => pantalla().Show(this));
        }

        /// <summary>
        /// The monitor settings the control holds are saved when its window closes, its export choices
        /// as the export's settings.
        /// </summary>
        private Form monitor()
        {
            CUMonitor control = new CUMonitor();
            Form form = ventana("Monitor", control);
            form.FormClosing += (sender, e) =>
            {
                // Monitor is replaced first because the lines below copy from it.
                _configuracion.Monitor = control.GetMonitor();
                // The export of the downloads reads its folder tree and PDF choice from ExportacionMasiva,
                // whose base folder the control sets; the control reloads that folder on reopening only
                // when ExportacionMasiva.PathFull is saved.
                _configuracion.ExportacionMasiva.PathFull = _configuracion.Monitor.PathFull;
                _configuracion.ExportacionMasiva.CarpetasUsadas = _configuracion.Monitor.CarpetasUsadas;
                _configuracion.ExportacionMasiva.CarpetasNoUsadas = _configuracion.Monitor.CarpetasNoUsadas;
                _configuracion.ExportacionMasiva.IsPDF = _configuracion.Monitor.IsPDF;
                // Saves the whole configuration object, not only these fields.
                new Negocio.src.Servicio.ConfiguracionData.ConfiguracionService().save(_configuracion);
            };
            return form;
        }

        private static Form ventana(string titulo, UserControl control)
        {
            // The form takes the control's size before the control is docked, so the window opens
            // at the control's own size.
            Form form = new Form { Text = titulo, StartPosition = FormStartPosition.CenterScreen, ClientSize = control.Size };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            return form;
        }

        /// <summary>
        /// One CFDI listing: the advanced-search panels its PanelBusquedaAvanzada* class shows and hides,
        /// the list its ListView* class fills, its search, and the first-commit classes that act on it.
        /// </summary>
        private sealed class Listado
        {
            public TipoProcedencia Tipo;
            /// <summary>The listing origin BlackListService stores with a taxpayer found: 1 SAT, 2 local, 3 all.</summary>
            public string ProcedenciaListaNegra;
            public ListView Lista;
            public Panel PanelEmpresa, PanelTipo, PanelMes, PanelAnio;
            public ComboBox Empresa, Movimiento, Mes, Anio;
            public Button Mas, Menos;
            /// <summary>
            /// Starts empty; buscar replaces it with a new search each time it runs.
            /// </summary>
            public ParametrosBusquedaSQL Busqueda = new ParametrosBusquedaSQL();
            /// <summary>
            /// The arguments arrive as (new search, company, movement, month, year), in the order
            /// buscar passes them.
            /// </summary>
            public Func<ParametrosBusquedaSQL, string, string, string, string, ParametrosBusquedaSQL> Convertir;
            public Action<ListView, ParametrosBusquedaSQL> Llenar;
            /// <summary>
            /// Estatus, ListaNegra and Resumen may be left null; the tool strip's predicates check
            /// Estatus and Resumen before their actions are enabled.
            /// </summary>
            public Action<ParametrosEstatus, ParametrosBusquedaSQL, TipoBusquedaStatusView> Estatus;
            public Func<ParametrosListaNegra, ParametrosBusquedaSQL, Task> ListaNegra;
            public Func<ParametrosBusquedaSQL, List<MetadatosModel>> Resumen;
        }

        /// <summary>
        /// Builds one listing tab: its four filter panels, the Buscar, Más and Menos buttons, and
        /// the list. The caller's handle, handleMas and handleMenos decide which panels are shown;
        /// handle is applied once at the end with false.
        /// </summary>
        private void listado(string titulo, TipoProcedencia tipo, string procedenciaListaNegra,
            Action<Panel, Panel, Panel, Panel, Button, Button, bool, Configuracion> handle,
            Action<Panel, Panel, Panel, Panel, Button, Button, Configuracion> handleMas,
            Action<Panel, Panel, Panel, Panel, Button, Button, bool, Configuracion> handleMenos,
            Func<ParametrosBusquedaSQL, string, string, string, string, ParametrosBusquedaSQL> convertir,
            Listado l, params string[] columnas)
        {
            l.Tipo = tipo;
            l.ProcedenciaListaNegra = procedenciaListaNegra;
            l.Convertir = convertir;
            l.Lista = lista(columnas);
            // This combo keeps the editable default style, so an RFC can be typed. buscar trims
            // and upper-cases what is typed; the other combos only allow their items.
            l.Empresa = new ComboBox { Name = "cbEmpresa", Width = 130 };
            l.Empresa.Items.Add("Todos");
            l.Movimiento = new ComboBox { Name = "cbTipo", DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
            l.Movimiento.Items.AddRange(new object[] { "Todos", "Emitidas", "Recibidas" });
            l.Mes = new ComboBox { Name = "cbMes", DropDownStyle = ComboBoxStyle.DropDownList, Width = 65 };
            l.Mes.Items.Add("Todos");
            // Adds the months as two-digit text, "01" to "12".
            l.Mes.Items.AddRange(Enumerable.Range(1, 12).Select(x => (object)x.ToString("00")).ToArray());
            l.Anio = new ComboBox { Name = "cbAnio", DropDownStyle = ComboBoxStyle.DropDownList, Width = 70 };
            l.Anio.Items.Add("Todos");
            // With current year Y this adds Y − 2010 years, from 2011 to Y, newest first.
            l.Anio.Items.AddRange(Enumerable.Range(2011, DateTime.Now.Year - 2010).Reverse().Select(x => (object)x.ToString()).ToArray());
            foreach (ComboBox combo in new[] { l.Empresa, l.Movimiento, l.Mes, l.Anio })
                combo.SelectedIndex = 0;
            l.PanelEmpresa = panel("Empresa:", l.Empresa);
            l.PanelTipo = panel("Tipo:", l.Movimiento);
            l.PanelMes = panel("Mes:", l.Mes);
            l.PanelAnio = panel("Año:", l.Anio);
            Button buscar = new Button { Name = "btBuscar", Text = "Buscar", AutoSize = true };
            l.Mas = new Button { Name = "btMas", Text = "Más", AutoSize = true };
            l.Menos = new Button { Name = "btMenos", Text = "Menos", AutoSize = true };
            // The local variable buscar hides the method of the same name, hence the this.
            buscar.Click += (sender, e) => this.buscar(l);
            l.Mas.Click += (sender, e) => handleMas(l.PanelEmpresa, l.PanelTipo, l.PanelMes, l.PanelAnio, l.Mas, l.Menos, _configuracion);
            // handleMenos gets false, the same flag the initial handle call gets below.
            l.Menos.Click += (sender, e) => handleMenos(l.PanelEmpresa, l.PanelTipo, l.PanelMes, l.PanelAnio, l.Mas, l.Menos, false, _configuracion);
            FlowLayoutPanel barra = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36 };
            barra.Controls.AddRange(new Control[] { l.PanelEmpresa, l.PanelTipo, l.PanelMes, l.PanelAnio, buscar, l.Mas, l.Menos });
            // mostrar, empresas, accion and the import job all find the listing through this Tag.
            TabPage pagina = new TabPage(titulo) { Tag = l };
            // The fill-docked list is added before the top-docked bar, so the bar keeps the top
            // edge and the list fills below it.
            pagina.Controls.Add(l.Lista);
            pagina.Controls.Add(barra);
            _pestanas.TabPages.Add(pagina);
            handle(l.PanelEmpresa, l.PanelTipo, l.PanelMes, l.PanelAnio, l.Mas, l.Menos, false, _configuracion);
        }

        /// <summary>
        /// Fills the listings' company lists with "Todos" and the RFCs of the registered companies, keeping
        /// what each shows.
        /// </summary>
        private void empresas()
        {
            object[] rfcs = new EmpresasService(_connection, _configuracion).getAll()?.Select(x => (object)x.RFC).ToArray() ?? new object[0];
            foreach (Listado l in _pestanas.TabPages.Cast<TabPage>().Select(p => p.Tag).OfType<Listado>())
            {
                // The text is read before Clear and written back after, so a company that was
                // chosen or typed before the refresh stays in the box.
                string texto = l.Empresa.Text;
                l.Empresa.Items.Clear();
                l.Empresa.Items.Add("Todos");
                l.Empresa.Items.AddRange(rfcs);
                l.Empresa.Text = texto;
            }
        }

        private static Panel panel(string etiqueta, ComboBox combo)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0) };
            panel.Controls.Add(new Label { Text = etiqueta, AutoSize = true, Margin = new Padding(3, 8, 0, 0) });
            panel.Controls.Add(combo);
            return panel;
        }

        private static ListView lista(params string[] columnas)
        {
            ListView lw = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true, HideSelection = false };
            // The hidden first column shifts every named header one place. A header's index among
            // all the columns is still the index of its cell in SubItems, which celda relies on.
            lw.Columns.Add("", 0);
            foreach (string columna in columnas)
                lw.Columns.Add(columna, columna == "" ? 0 : 110);
            return lw;
        }

        private static ToolStripDropDownButton desplegable(string texto, params ToolStripItem[] acciones)
        {
            ToolStripDropDownButton desplegable = new ToolStripDropDownButton(texto);
            desplegable.DropDownItems.AddRange(acciones);
            return desplegable;
        }

        private ToolStripMenuItem accion(string texto, Func<Listado, bool> aplica, Action<Listado> trabajo)
        {
            ToolStripMenuItem boton = new ToolStripMenuItem(texto) { Tag = aplica };
            // mostrar disables every such item while a tab without a Listado is shown, so this
            // cast only runs when the selected tab is a listing.
            boton.Click += (sender, e) => trabajo((Listado)_pestanas.SelectedTab.Tag);
            return boton;
        }

        /// <summary>
        /// Shows the selected tab's listing again with its search, and enables the actions that apply to it.
        /// </summary>
        private void mostrar()
        {
            Listado l = _pestanas.SelectedTab?.Tag as Listado;
            // Every item of _acciones is a drop-down button, so the Cast holds. Items whose Tag is
            // not a predicate keep their state.
            foreach (ToolStripItem boton in _acciones.Items.Cast<ToolStripDropDownButton>().SelectMany(x => x.DropDownItems.Cast<ToolStripItem>()))
                if (boton.Tag is Func<Listado, bool> aplica)
                    boton.Enabled = l != null && aplica(l);
            if (l != null)
            {
                // Running the search again on each tab change reloads the listing from the
                // database.
                buscar(l);
                return;
            }
            // The stored black-listed taxpayers, all of them (countWhereAsync gives the page size).
            _busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.ListaNegra };
            ParametrosBusquedaSQL busqueda = _busqueda;
            BlackContribuyenteService contribuyentes = new BlackContribuyenteService(_connection, _configuracion);
            // The async calls run inside Task.Run while the UI thread waits on Result, so their
            // awaits continue on a pool thread instead of on the blocked UI thread. The count is
            // read first and then used as the page size, starting at 0.
            IEnumerable<BlackContribuyentesModel> guardados = Task.Run(async () => await contribuyentes.getAllWhereAsync(busqueda, 0, await contribuyentes.countWhereAsync(busqueda))).Result;
            new ListViewContribuyente().read(_listaNegra, guardados);
        }

        /// <summary>
        /// Turns the panels' company, movement, month and year into the listing's search and fills the list.
        /// </summary>
        private void buscar(Listado l)
        {
            // The company is trimmed and upper-cased and the movement upper-cased ("EMITIDAS");
            // month and year pass as the combos show them.
            string empresa = l.Empresa.Text.Trim().ToUpper(), movimiento = l.Movimiento.Text.ToUpper(), mes = l.Mes.Text, anio = l.Anio.Text;
            // The converters store month and year upper-cased; the searches read them as the combos give them ("Todos").
            l.Busqueda = l.Convertir(new ParametrosBusquedaSQL(), empresa, movimiento, mes, anio);
            l.Busqueda.BusquedaMes = mes;
            l.Busqueda.BusquedaAnio = anio;
            l.Busqueda.RFCEmpresa = empresa;
            l.Busqueda.TipoProcedencia = l.Tipo;
            l.Busqueda.TipoProcedenciaString = l.Tipo.parceTipoProcedenciaToStringDescripcion();
            // _busqueda and l.Busqueda are the same object; reporteListado serializes a copy
            // before changing it.
            _busqueda = l.Busqueda;
            l.Llenar(l.Lista, l.Busqueda);
        }

        private static string celda(Listado l, string columna)
        {
            // Only the first selected row is read. celda returns null when no row is selected,
            // when the header is missing, or when the row has fewer cells than that index.
            ListViewItem fila = l.Lista.SelectedItems.Count > 0 ? l.Lista.SelectedItems[0] : null;
            // In the SAT listing, "UUID" is found at index 14: the hidden column is 0, "Validez"
            // is 1, and so on up to "Tipo" at 13. The UUID is therefore SubItems[14].
            int indice = l.Lista.Columns.Cast<ColumnHeader>().ToList().FindIndex(x => x.Text == columna);
            return fila == null || indice < 0 || indice >= fila.SubItems.Count ? null : fila.SubItems[indice].Text;
        }

        /// <summary>
        /// The SAT status of the selected CFDI (Normal) or of every CFDI of the search (Todos); the
        /// listing then shows the status saved.
        /// </summary>
        private void estatus(Listado l, TipoBusquedaStatusView tipo)
        {
            if (tipo == TipoBusquedaStatusView.Normal && celda(l, "UUID") == null)
                return;
            l.Estatus(new ParametrosEstatus
            {
                RFCEmisor = celda(l, "RFC emisor"),
                RFCReceptor = celda(l, "RFC receptor"),
                UUID = celda(l, "UUID"),
                Total = celda(l, "Total"),
                Estatus = celda(l, "Estatus"),
            }, l.Busqueda, tipo);
            // The list is reloaded so it shows the status the view model saved.
            buscar(l);
        }

        /// <summary>
        /// The counterpart of the selected CFDI (Normal) or every emitter and receiver of the search
        /// (Todos) is looked up in the black list with the contract credentials of the sign-in.
        /// </summary>
        private async void listaNegra(Listado l, TipoBusquedaListaNegraView tipo)
        {
            if (tipo == TipoBusquedaListaNegraView.Normal && celda(l, "UUID") == null)
                return;
            // getFirst can return null, and then the contract RFC and password go as null.
            AutenticacionModel contratacion = new AutenticacionService(_connection, _configuracion).getFirst();
            await l.ListaNegra(new ParametrosListaNegra
            {
                Connection = _connection,
                Configuracion = _configuracion,
                RFCContratacion = contratacion?.RFC,
                PasswordContratacion = contratacion?.Password,
                TipoBusquedaListaNegraView = tipo,
                ProcedenciaListado = l.ProcedenciaListaNegra,
                RFCEmisor = celda(l, "RFC emisor"),
                RFCReceptor = celda(l, "RFC receptor"),
                Movimiento = celda(l, "Movimiento")?.ToLower() ?? "",
                Id = "",
                Key = "",
            }, l.Busqueda);
            // The await resumes on the UI thread that raised the click, so the list can be
            // refilled here.
            buscar(l);
        }

        /// <summary>
        /// The printable PDF of the selected row, from its stored XML, into the folder the user picks.
        /// </summary>
        private void pdf(Listado l)
        {
            string uuid = celda(l, "UUID");
            if (uuid == null)
                return;
            // Withholdings are looked up in RetencionService and other CFDIs in
            // ComprobanteService. Nothing opens when the UUID is not stored.
            if (l.Tipo == TipoProcedencia.Retenciones)
            {
                RetencionModel retencion = new RetencionService(_connection, _configuracion).getRetencion(uuid);
                if (retencion != null)
                    new ProcessPDF().open(retencion.Path, retencion.UUID, retencion.Estatus, true, null, retencion.FechaCancelacion);
                return;
            }
            ComprobanteModel comprobante = new ComprobanteService(_connection, _configuracion).get(uuid);
            if (comprobante != null)
                new ProcessPDF().open(comprobante.PathFull, comprobante.UUID, comprobante.Status, false, null, comprobante.FechaCancelacion.ToString(), comprobante.Motivo, comprobante.UUIDSutitucion);
        }

        /// <summary>
        /// Writes the receivers' CFDI use into the listed CFDIs and the CFDIs' movement into their payments.
        /// </summary>
        private void actualizarDatos(Listado l)
        {
            // The listing's CFDIs are loaded once, and both updates below work on that same
            // collection.
            IEnumerable<CFDITodosModel> todos = new CFDITodosService(_connection, _configuracion).findAllWhereFull(l.Busqueda);
            AcutualizarDatosUtil actualizar = new AcutualizarDatosUtil(_connection, _configuracion);
            actualizar.setUsoCFDITodos(todos, new ReceptorService(_connection, _configuracion).getAll());
            actualizar.setMovimiento(todos, new ComprobantePagosService(_connection, _configuracion).getAll());
            // The list is reloaded to show the updated CFDI uses and movements.
            buscar(l);
        }

        private void vaciar()
        {
            if (MessageBox.Show("¿Estás seguro que desea vaciar todos los listados?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Runs only after the user answers Yes.
            new EliminarTodosService(_connection, _configuracion).vaciarTodosLosListados();
            // The shown tab is refilled, now from the emptied listings.
            mostrar();
        }
    }
}
