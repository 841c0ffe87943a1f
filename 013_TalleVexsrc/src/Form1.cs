using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TalleVex.src.Formularios.Catalogos;
using TalleVex.src.Formularios.CFDI_Relacionado;
using TalleVex.src.Formularios.Configuraciones;
using TalleVex.src.Formularios.Documento_SAT;
using TalleVex.src.Formularios.Generardor_Consultas;
using TalleVex.src.Formularios.Pagos;
using TalleVex.src.Formularios.Reporteador;
using TalleVex.src.Formularios.WS_SAT;

namespace TalleVex
{
    /// <summary>
    /// Main window, opened after a successful sign-in: its menu opens each screen of the program
    /// with the connection and the configuration of the start.
    /// </summary>
    public partial class Form1 : Form
    {
        private readonly IDbConnection _connection;
        private readonly Configuracion _configuracion;
        /// <summary>The search of the listing shown (company RFC, dates, origin); the jobs started from the listing take it.</summary>
        private ParametrosBusquedaSQL _busqueda = new ParametrosBusquedaSQL();

        public Form1(IDbConnection connection, Configuracion configuracion)
        {
            _connection = connection;
            _configuracion = configuracion;

            MenuStrip menu = new MenuStrip();
            menu.Items.Add(grupo("Descargas",
                opcion("Descarga masiva con e.firma", () => new FormListadoWSSAT(_connection)),
                opcion("Empresas CIEC", empresasCIEC),
                opcion("Descarga CIEC", consultaCIEC),
                opcion("Historial de consultas CIEC", () => new HistorialConsultasForm(_connection)),
                opcion("Documentos del SAT", () => new DocumentoSATForm(_connection))));
            menu.Items.Add(grupo("Comprobantes",
                opcion("Recepción de pagos", () => new FormRecepcionPagos(_connection)),
                opcion("CFDIs relacionados", () => new CFDIRelacionadoForm(_connection))));
            menu.Items.Add(grupo("Reportes",
                opcion("Reporteador", () => new FormReporteadorNuevo(TipoProcedencia.LISTADO_TODOS, _connection)),
                opcion("Reporte personalizado", () => new ReporteadorPersonalizadoForm(TipoProcedencia.LISTADO_TODOS, _connection)),
                opcion("Reportes de catálogos", () => new FormsReporteadorCatalogo(TipoCatalogo.Cliente))));
            menu.Items.Add(grupo("Catálogos",
                opcion("Empleados", () => new FormEmpleadosCatalogos(_connection, _configuracion)),
                opcion("Logos", () => new FormLogosCatalogos(_connection, _configuracion))));
            menu.Items.Add(grupo("Configuración",
                opcion("Monitor", monitor),
                opcion("Bloqueo", () => ventana("Bloqueo", new CUBloqueo()))));

            MainMenuStrip = menu;
            Controls.Add(menu);
            Text = "TalleVex";
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1024, 700);
        }

        private static ToolStripMenuItem grupo(string texto, params ToolStripItem[] opciones)
        {
            ToolStripMenuItem grupo = new ToolStripMenuItem(texto);
            grupo.DropDownItems.AddRange(opciones);
            return grupo;
        }

        private ToolStripMenuItem opcion(string texto, Func<Form> pantalla)
        {
            return new ToolStripMenuItem(texto, null, (sender, e) => pantalla().Show(this));
        }

        /// <summary>
        /// The monitor settings the control holds are saved when its window closes.
        /// </summary>
        private Form monitor()
        {
            CUMonitor control = new CUMonitor();
            Form form = ventana("Monitor", control);
            form.FormClosing += (sender, e) =>
            {
                _configuracion.Monitor = control.GetMonitor();
                new Negocio.src.Servicio.ConfiguracionData.ConfiguracionService().save(_configuracion);
            };
            return form;
        }

        private static Form ventana(string titulo, UserControl control)
        {
            Form form = new Form { Text = titulo, StartPosition = FormStartPosition.CenterScreen, ClientSize = control.Size };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            return form;
        }
    }
}
