using System.IO;
using System.Linq;
using Common.src.Enum;
using Common.src.Model.Parametros;
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.Impl;
using Reporteador.src.Impl.Utils;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.Reporteador
{
    public class ReportesEspecializadosTests
    {
        /// <summary>
        /// "V4.0 -Reporte Completo Especializado 3" of the reports screen (version 4.0, kind
        /// Norvinix) is mapped and written: the stored CFDI comes out in the .xlsx.
        /// </summary>
        [Fact]
        public void ReporteNorvinix40_DeUnComprobanteGuardado_EscribeSuUUID()
        {
            var startup = Importacion.Importar("catal_norvinix", new[] { "EKU9003173C9" }, (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD));
            var conexion = startup.getConnection();
            string carpeta = Path.Combine(Path.GetTempPath(), "catal_norvinix", "Reportes");
            Directory.CreateDirectory(carpeta);
            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.LISTADO_SAT };
            var procedencia = new ProcedenciaFactory(busqueda, conexion, TipoVersion.CUATRO_CERO, global::Negocio.Startup.Configuracion).getAll();
            var parametros = new ParametrosBuilder()
                .addTipoVersion(TipoVersion.CUATRO_CERO)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addTipoReportes(TipoReportes.Norvinix)
                .addTipoProcedencia(TipoProcedencia.LISTADO_SAT)
                .addPath(carpeta)
                .addIDBConnection(conexion)
                .addConfiguraciones(global::Negocio.Startup.Configuracion)
                .addParametrosSQL(busqueda)
                .addTotalCFDIs(procedencia.comprobantes.Count())
                .addComprobantes(procedencia.comprobantes)
                .Build();

            var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());

            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
            string archivo = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                Assert.Contains(RecepcionPagosTests.UuidFactura, hoja.Cells[hoja.Dimension.Address].Select(c => c.Text));
            }
        }
    }
}
