using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Parametros;
using Negocio.src.Builder;
using Negocio.src.Servicio.Empresas_;
using Negocio.src.Servicio.WS_CS;
using Newtonsoft.Json;
using Reporteador.src;
using Reporteador.src.Impl;
using Reporteador.src.Impl.Utils;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Formularios.Reporteador;
using TalleVex.src.Utilerias.Worker;

namespace TalleVex
{
    /// <summary>
    /// Jobs of the main window that open a dialog: the reports of the Reportes menu, whose dialogs
    /// only collect options, and the import of a folder of local XML files.
    /// </summary>
    public partial class Form1
    {
        private static ToolStripMenuItem opcionDialogo(string texto, Action accion)
        {
            return new ToolStripMenuItem(texto, null, (sender, e) => accion());
        }

        private void reporteador()
        {
            using (FormReporteadorNuevo dialogo = new FormReporteadorNuevo(_busqueda.TipoProcedencia, _connection))
            {
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                {
                    generar(() => new GeneraradorReporteImpl(reporteListado(dialogo.getParametrosReporte())).generar());
                }
            }
        }

        /// <summary>
        /// The dialog's preset reports (Completo, Metadata, …) are written by generar, the chosen
        /// columns by generarPersonalizado.
        /// </summary>
        private void reportePersonalizado()
        {
            using (ReporteadorPersonalizadoForm dialogo = new ReporteadorPersonalizadoForm(_busqueda.TipoProcedencia, _connection))
            {
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                {
                    ParametrosBuilder opciones = dialogo.getParametrosReporte();
                    generar(() =>
                    {
                        IGeneraradorReporteImpl generador = new GeneraradorReporteImpl(reporteListado(opciones));
                        return opciones.IsReportePersonalizado ? generador.generarPersonalizado() : generador.generar();
                    });
                }
            }
        }

        private void reporteCatalogo(TipoCatalogo tipoCatalogo)
        {
            using (FormsReporteadorCatalogo dialogo = new FormsReporteadorCatalogo(tipoCatalogo))
            {
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                {
                    generar(() => new GeneraradorReporteImpl(reporteCatalogo(dialogo.getParametrosReporte())).generar());
                }
            }
        }

        /// <summary>
        /// The CFDIs of the listing's search (company RFC, dates, …) from the origin the dialog
        /// settled on. The loaders set their origin and version on the search they are given, so
        /// they get a copy and the listing keeps its own.
        /// </summary>
        private ParametrosReportes reporteListado(ParametrosBuilder opciones)
        {
            ParametrosBusquedaSQL busqueda = JsonConvert.DeserializeObject<ParametrosBusquedaSQL>(JsonConvert.SerializeObject(_busqueda));
            busqueda.TipoProcedencia = opciones.TipoProcedencia;
            ProcedenciaModel procedencia = new ProcedenciaFactory(busqueda, _connection, opciones.TipoVersion, _configuracion).getAll();
            if (!(procedencia?.comprobantes?.Count() > 0))
            {
                throw new Exception("No se encontró ninguna información a generar");
            }
            return opciones
                .addIDBConnection(_connection)
                .addTipoProcedencia(opciones.TipoProcedencia)
                .addConfiguraciones(_configuracion)
                .addParametrosSQL(busqueda)
                .addTotalCFDIs(procedencia.comprobantes.Count())
                .addComprobantes(procedencia.comprobantes)
                .Build();
        }

        private ParametrosReportes reporteCatalogo(ParametrosBuilder opciones)
        {
            ParametrosBusquedaSQL busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.Catalogo };
            ProcedenciaModel procedencia = new ProcedenciaFactory(busqueda, _connection, opciones.TipoCatalogo, _configuracion).getAll();
            if (!(procedencia.clientes?.Count() > 0 || procedencia.proveedores?.Count() > 0))
            {
                throw new Exception("No se encontró ninguna información a generar");
            }
            return opciones
                .addIDBConnection(_connection)
                .addTipoProcedencia(busqueda.TipoProcedencia)
                .addConfiguraciones(_configuracion)
                .addClientes(procedencia.clientes)
                .addProveedores(procedencia.proveedores)
                .Build();
        }

        /// <summary>
        /// The wait window shows while the report is written; a failure shows as a notice, as on
        /// the other report screens.
        /// </summary>
        private static void generar(Func<bool> reporte)
        {
            DoWorkerFormInfoCarga espera = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            try
            {
                espera.startThread();
                espera.Mensaje = "Generando el reporte, esto puede tardar unos minutos...";
                reporte();
                espera.stopThread();
            }
            catch (Exception ex)
            {
                espera.stopThread();
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void importarXMLLocales()
        {
            using (FolderBrowserDialog carpeta = new FolderBrowserDialog())
            {
                if (carpeta.ShowDialog(this) == DialogResult.OK)
                {
                    importarXMLLocales(carpeta.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Each XML of the folder and its subfolders (as console 016 reads a folder) is stored in
        /// the local listing by the processing service, which works each one's movement out from the
        /// program's companies; a file that can't be read is logged and the rest go on. The local
        /// listing is then shown.
        /// </summary>
        private void importarXMLLocales(string carpeta)
        {
            try
            {
                string[] archivos = Directory.GetFiles(carpeta, "*.xml", SearchOption.AllDirectories);
                int importados = 0;
                var empresas = new EmpresasService(_connection, _configuracion).getAll();
                foreach (string xml in archivos)
                {
                    ParametrosManagerCSReporter parametros = new ParametrosManagerCSReporter();
                    parametros.addConnection(_connection);
                    parametros.addPathXML(xml);
                    parametros.addIsTipoListado("4");
                    parametros.addTipoProcedencia(TipoProcedencia.LISTADO_LOCAL);
                    parametros.addTipoOrigenInformacion(TipoDatoInformacion.XML);
                    parametros.addConfiguracion(_configuracion);
                    parametros.addEmpresas(empresas);
                    // The summary counts the stored CFDI by its type: none for a file that is not a CFDI or a blocked one.
                    WSProcesarService procesar = new WSProcesarService();
                    try
                    {
                        procesar.procesar(parametros);
                    }
                    catch (Exception ex)
                    {
                        LoggerService.LogError("Error en importar el XML " + xml + " | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
                    }
                    ResumenDescargaTotal resumen = procesar.getResumen();
                    importados += resumen.Ingresos + resumen.Egresos + resumen.Nominas + resumen.Pagos + resumen.Traslados;
                }
                FormNotificacionConsulta.confirmacionForm(string.Format("Se importaron {0} comprobantes", importados));
                // The local listing is shown with what was imported.
                TabPage local = _pestanas.TabPages.Cast<TabPage>().First(p => (p.Tag as Listado)?.Tipo == TipoProcedencia.LISTADO_LOCAL);
                if (_pestanas.SelectedTab == local) mostrar(); else _pestanas.SelectedTab = local;
            }
            catch (Exception ex)
            {
                FormNotificacionConsultaError.confirmacionForm("Error en importar los XML | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en importar los XML | Mensaje: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
