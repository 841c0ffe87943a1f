/*
 * Checks the CIEC query history report from start to finish. Importacion prepares a fresh
 * database, one CIEC query is stored through the query service, and the catalogue report dialog
 * supplies the parameters with its report folder set to a temp directory. ProcedenciaFactory then
 * loads the stored CIEC queries, which go through the builder into GeneraradorReporteImpl. The
 * test opens the one .xlsx left in that folder and looks for the requester RFC among the sheet's
 * cell texts.
 */
using System;
using System.IO;
using System.Linq;
using Common.src.Enum;
using Common.src.Model.Certificados;
using Common.src.Model.Parametros;
using Reporteador.src;
using Reporteador.src.Impl;
using Reporteador.src.Impl.Utils;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.Reporteador
{
    /// <summary>
    /// The shared Pantalla collection keeps xUnit from running this test in parallel with the other
    /// window tests, which also show forms and change the static Startup.Configuracion.
    /// </summary>
    [Collection("Pantalla")]
    public class ReporteHistorialCIECTests
    {
        /// <summary>
        /// CIEC query history report as HistorialConsultasForm.selectReporteador builds it, on the
        /// window thread, from the options of the catalogue report dialog (query catalogue, folder
        /// of the settings): the stored CIEC query comes out in the file.
        /// </summary>
        [Fact]
        public void ReporteHistorialCIEC_EscribeLaConsultaGuardada()
        {
            // Importar is given no XML files, so the CIEC query stored below is the only data the
            // report needs.
            var startup = Importacion.Importar("catal_ciec", new[] { "EKU9003173C9" });
            var conexion = startup.getConnection();
            var configuracion = global::Negocio.Startup.Configuracion;
            // TipoConsulta is set to CIEC so that the CIEC lookup in ProcedenciaFactory picks this
            // row up; its RFCSolicitante is the text asserted at the end.
            new global::Negocio.src.Servicio.Certificados.ConsultasWSSATService(conexion, configuracion).add(new ConsultaWSSATModel
            {
                UUID = Guid.NewGuid().ToString().ToUpper(),
                RFCSolicitante = "EKU9003173C9",
                FechaInicio = new DateTime(2024, 1, 1),
                FechaFinal = new DateTime(2024, 1, 31),
                TipoSolicitud = "CFDI",
                Tipo = "EMITIDAS",
                Estatus = "Terminada",
                TipoConsulta = TipoCredencial.CIEC.ToString(),
            });
            string carpeta = Path.Combine(Path.GetTempPath(), "catal_ciec", "Reportes");
            Directory.CreateDirectory(carpeta);
            // Importar deletes {temp}/catal_ciec on every run, so this folder starts empty and the
            // single-file check below is not tripped by reports from earlier runs.
            configuracion.Reporte.PathReporteCatalogos = carpeta;
            ParametrosBuilder dialogo;
            using (var opciones = new global::TalleVex.src.Formularios.Reporteador.FormsReporteadorCatalogo(TipoCatalogo.Consultas))
            {
                // Show raises the form's Load event before the options are read, as happens when a
                // user opens the dialog.
                opciones.Show();
                dialogo = opciones.getParametrosReporte();
            }

            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.ConsultaDescargaXMLxRFCxCIEC };
            var procedencia = new ProcedenciaFactory(busqueda, conexion, dialogo.TipoCatalogo, configuracion).getAll();
            var parametros = dialogo
                .addIDBConnection(conexion)
                .addTipoProcedencia(busqueda.TipoProcedencia)
                .addTipoReportes(TipoReportes.CSV)
                .addConsultas(procedencia.consultasCIEC)
                .Build();
            var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());

            // The report may end in a Win32Exception, which the test accepts; any other exception
            // fails, and its text is the failure message.
            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
            string archivo = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            using (var paquete = new OfficeOpenXml.ExcelPackage(new FileInfo(archivo)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                // Dimension is null on an empty sheet, so a report with no cells fails here rather
                // than at Contains.
                Assert.Contains("EKU9003173C9", hoja.Cells[hoja.Dimension.Address].Select(c => c.Text));
            }
        }
    }
}
