using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio;
using Negocio.src.Servicio.Listados;
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.Impl;
using Reporteador.src.Impl.Utils;
using Tests.Support;
using Xunit;

namespace Tests.Reporteador
{
    public class GeneradorReporteTests
    {
        private const string UUID_1 = "5D3A1C2B-0001-4A4B-8C8D-111111111111";
        private const string UUID_2 = "5D3A1C2B-0002-4A4B-8C8D-222222222222";

        /// <summary>
        /// Two CFDI 4.0 stored by the XML import are read back by the SAT source and written by the
        /// complete report to .xlsx: the file names both UUIDs.
        /// </summary>
        [Fact]
        public void ReporteCompleto40_DeComprobantesGuardados_EscribeSusUUIDEnElXlsx()
        {
            string carpetaReporte;
            Startup startup = Preparar("rep_completo40", out carpetaReporte);
            using (IDbConnection conexion = startup.getConnection())
            {
                var parametros = Parametros(conexion, Startup.Configuracion, carpetaReporte)
                    .addTipoReportes(TipoReportes.ReporteCompleto)
                    .Build();

                Generar(() => new GeneraradorReporteImpl(parametros).generar());
            }

            var textos = Celdas(carpetaReporte);
            Assert.Contains(UUID_1, textos);
            Assert.Contains(UUID_2, textos);
        }

        /// <summary>
        /// The custom report with the parameters its screen builds (version 4.0, invoice level,
        /// the columns chosen): the stored receipts come out under the chosen columns.
        /// </summary>
        [Fact]
        public void ReportePersonalizado40_DeComprobantesGuardados_EscribeLasColumnasElegidas()
        {
            string carpetaReporte;
            Startup startup = Preparar("rep_personalizado40", out carpetaReporte);
            using (IDbConnection conexion = startup.getConnection())
            {
                var columnas = new List<string> { "UUID", "RFC Emisor" };
                var parametros = Parametros(conexion, Startup.Configuracion, carpetaReporte)
                    .addTipoReportes(TipoReportes.ReportePersonalizado)
                    .addTipoReportePersonalizado(TipoReportePersonalizado.NivelComprobante)
                    .addColumnasTodasSeleccionadas(columnas)
                    .addColumnasComprobantesSeleccionadas(columnas)
                    .addIsReportePersonalizado(true)
                    .Build();

                Generar(() => new GeneraradorReporteImpl(parametros).generarPersonalizado());
            }

            var textos = Celdas(carpetaReporte);
            Assert.Contains("RFC Emisor", textos);
            Assert.Contains(UUID_1, textos);
            Assert.Contains(UUID_2, textos);
            Assert.Contains("EKU9003173C9", textos);
        }

        /// <summary>
        /// The withholding source with the version "both", which filters on none: a stored 2.0
        /// withholding statement is read.
        /// </summary>
        [Fact]
        public void Retenciones_ConAmbasVersiones_LeeLaRetencionGuardada()
        {
            Startup startup = Importacion.Importar("rep_retenciones", new string[0]);
            using (IDbConnection conexion = startup.getConnection())
            {
                new RetencionService(conexion, Startup.Configuracion).add(new Retencion { UUID = UUID_1, Version = "2.0", RFC_Emisor = "EKU9003173C9", FechaEmision = new DateTime(2024, 2, 1), FechaCertificacion = new DateTime(2024, 2, 1) });
                var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.Retenciones };
                var procedencia = new ProcedenciaFactory(busqueda, conexion, TipoVersion.AMBOS, Startup.Configuracion).getAll();
                Assert.Equal(UUID_1, Assert.Single(procedencia.retenciones).UUID, StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// A fresh database set up by the program's start, with the two receipts imported by the
        /// XML folder import (console 016's ProcesarAtomaticoService, issuer among the companies);
        /// the SAT status service answers from this machine.
        /// </summary>
        private static Startup Preparar(string baseDatos, out string carpetaReporte)
        {
            Startup startup = Importacion.Importar(baseDatos, new[] { "EKU9003173C9" },
                (UUID_1, Xml(UUID_1, "2024-03-01T10:00:00", "1160.00")), (UUID_2, Xml(UUID_2, "2024-03-02T11:00:00", "580.00")));
            carpetaReporte = Path.Combine(Path.GetTempPath(), baseDatos, "Reportes");
            Directory.CreateDirectory(carpetaReporte);
            return startup;
        }

        /// <summary>
        /// As a listing hands its rows to the report: the SAT source loads the stored receipts,
        /// then the report parameters carry them.
        /// </summary>
        private static ParametrosBuilder Parametros(IDbConnection conexion, Configuracion configuracion, string carpetaReporte)
        {
            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.LISTADO_SAT };
            var procedencia = new ProcedenciaFactory(busqueda, conexion, TipoVersion.CUATRO_CERO, configuracion).getAll();
            return new ParametrosBuilder()
                .addTipoVersion(TipoVersion.CUATRO_CERO)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addTipoProcedencia(TipoProcedencia.LISTADO_SAT)
                .addPath(carpetaReporte)
                .addIDBConnection(conexion)
                .addConfiguraciones(configuracion)
                .addParametrosSQL(busqueda)
                .addTotalCFDIs(procedencia.comprobantes.Count())
                .addComprobantes(procedencia.comprobantes);
        }

        /// <summary>
        /// generar() ends by opening the written file with the desktop's viewer (Process.Start,
        /// unguarded); under Mono with no viewer that throws Win32Exception after the file is
        /// saved. Only that failure is let through.
        /// </summary>
        private static void Generar(Func<bool> generar)
        {
            var error = Record.Exception(() => generar());
            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
        }

        private static List<string> Celdas(string carpetaReporte)
        {
            string archivo = Assert.Single(Directory.GetFiles(carpetaReporte, "*.xlsx"));
            var textos = new List<string>();
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                foreach (var celda in hoja.Cells[hoja.Dimension.Address])
                    textos.Add(celda.Text);
            }
            return textos;
        }

        private static string Xml(string uuid, string fecha, string total)
        {
            double importe = double.Parse(total, System.Globalization.CultureInfo.InvariantCulture);
            string subTotal = (importe / 1.16).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            string iva = (importe - importe / 1.16).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            return
$@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""A"" Folio=""1"" Fecha=""{fecha}"" Sello=""c2VsbG8="" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA==""
  SubTotal=""{subTotal}"" Moneda=""MXN"" Total=""{total}"" TipoDeComprobante=""I"" Exportacion=""01"" MetodoPago=""PUE"" FormaPago=""03"" LugarExpedicion=""06600"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalReceptor=""76343"" RegimenFiscalReceptor=""601"" UsoCFDI=""G03""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111506"" Cantidad=""1"" ClaveUnidad=""E48"" Descripcion=""Servicio"" ValorUnitario=""{subTotal}"" Importe=""{subTotal}"" ObjetoImp=""02"">
      <cfdi:Impuestos>
        <cfdi:Traslados>
          <cfdi:Traslado Base=""{subTotal}"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""{iva}""/>
        </cfdi:Traslados>
      </cfdi:Impuestos>
    </cfdi:Concepto>
  </cfdi:Conceptos>
  <cfdi:Impuestos TotalImpuestosTrasladados=""{iva}"">
    <cfdi:Traslados>
      <cfdi:Traslado Base=""{subTotal}"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""{iva}""/>
    </cfdi:Traslados>
  </cfdi:Impuestos>
  <cfdi:Complemento>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""{uuid}"" FechaTimbrado=""{fecha}"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""00001000000500000002"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";
        }
    }
}
