/*
 * Builds the payments-reception report the way the payments screen does and checks the .xlsx it
 * writes. Three CFDIs are imported: a PPD invoice, its payment and a credit note. The report
 * folder is set in the static configuration. The options dialog is built with a throwaway owner
 * only to read its default parameters. ProcedenciaFactory loads the receipts and payment receipts
 * for the payment-receipts source, and the builder chain joins them with the connection,
 * configuration and search before the generator runs. Every workbook cell is then searched for the
 * three UUIDs.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.src.Enum;
using Common.src.Model.Parametros;
using OfficeOpenXml;
using Reporteador.src.Impl;
using Reporteador.src.Impl.Utils;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class ReportePagosPantallaTests
    {
        /// <summary>
        /// Report of the payments reception screen: the options of its dialog (FormsReporteadorPago)
        /// go through FormRecepcionPagos.selectReporteador's steps (payment-receipts source,
        /// report kind taken from the dialog) into an .xlsx that lists the imported PPD invoice, the
        /// payment that pays it and the credit note that relates it.
        /// </summary>
        [Fact]
        public void ReporteDeRecepcionDePagos_EscribeLaFacturaPPD()
        {
            var startup = Importacion.Importar("catal_reporte_pagos", new[] { "EKU9003173C9" }, (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD), (RecepcionPagosTests.UuidPago, RecepcionPagosTests.Pago20), (CFDIRelacionadoTests.UuidNota, CFDIRelacionadoTests.NotaCredito));
            var conexion = startup.getConnection();
            var configuracion = global::Negocio.Startup.Configuracion;
            string carpeta = Path.Combine(Path.GetTempPath(), "catal_reporte_pagos", "Reportes");
            Directory.CreateDirectory(carpeta);
            // The generator writes into this folder, which the assertions read back.
            configuracion.Reporte.PathReportePagos = carpeta;
            global::Reporteador.src.ParametrosBuilder dialogo;
            using (var pantalla = new Form())
            using (var opciones = new global::TalleVex.src.Formularios.Reporteador.FormsReporteadorPago(pantalla))
            {
                // The dialog is never shown, so its default options are what gets used.
                dialogo = opciones.getParametrosReporte();
            }

            // Only the source is set. The payment-date fields stay at their defaults and reach the
            // builder unchanged.
            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.ComprobantePagos };
            // The catalogue kind comes from the dialog, so the loaded data matches the report kind
            // it chose.
            var procedencia = new ProcedenciaFactory(busqueda, conexion, dialogo.TipoCatalogo, configuracion, null).getAll();
            var parametros = dialogo
                .addIDBConnection(conexion)
                .addTipoProcedencia(busqueda.TipoProcedencia)
                .addTipoReportes(dialogo.TipoReportes)
                .addConfiguraciones(configuracion)
                .addisFechaPago(busqueda.isFechaPago)
                .addFechaPagoDesde(busqueda.FechaPagoDesde)
                .addFechaPagoHasta(busqueda.FechaPagoHasta)
                .addTipoVersion(TipoVersion.AMBOS)
                .addParametrosSQL(busqueda)
                .addComprobantes(procedencia.comprobantes)
                .addComprobantePagos(procedencia.comprobantesPagos)
                .Build();
            // Record.Exception captures a failure instead of ending the test, so the file checks
            // still run.
            var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());

            // Passes when there is no exception or only a Win32Exception. Any other exception
            // fails with its text as the message.
            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
            string archivo = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                // Gathers the text of every cell of every worksheet that has content. Empty sheets
                // have no Dimension and are skipped.
                var textos = paquete.Workbook.Worksheets.SelectMany(h => h.Dimension == null ? Enumerable.Empty<string>() : h.Cells[h.Dimension.Address].Select(c => c.Text)).ToList();
                Assert.Contains(RecepcionPagosTests.UuidFactura, textos);
                Assert.Contains(RecepcionPagosTests.UuidPago, textos);
                Assert.Contains(CFDIRelacionadoTests.UuidNota, textos);
            }
        }
    }
}
