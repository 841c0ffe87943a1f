using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CFDI.src.Complementos.IO;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Applications.CFDI.ComprobanteAdapter;
using Negocio.src.Builder;
using Negocio.src.Helpers.Validaciones;
using Negocio.src.Mappers.Listados;
using Negocio.src.Mappers.Listados.dtos;
using Negocio.src.Servicio;
using Negocio.src.Impl.CFDI.EmisorAdapter;
using Negocio.src.Impl.CFDI.ImpuestosAdapter;
using Negocio.src.Impl.CFDI.ReceptorAdapter;
using Negocio.src.Impl.CFDI.TimbreFiscalAdapter;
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
        /// Two CFDI 4.0 downloaded from the SAT, stored by the loaders the import runs, are read back
        /// by the SAT source and written by the complete report to .xlsx: the file names both UUIDs.
        /// </summary>
        [Fact]
        public void ReporteCompleto40_DeComprobantesGuardados_EscribeSusUUIDEnElXlsx()
        {
            const string baseDatos = "rep_completo40";
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), "rep_completo40_" + Guid.NewGuid().ToString("N"));
            string carpetaConfig = Path.Combine(raiz, "Config");
            string carpetaReporte = Path.Combine(raiz, "Reportes");
            Directory.CreateDirectory(carpetaConfig);
            Directory.CreateDirectory(carpetaReporte);
            File.WriteAllText(Path.Combine(carpetaConfig, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n" +
                "  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n" +
                "  Port: \"3306\"\n" +
                $"  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n" +
                $"  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n" +
                "Storage:\n" +
                $"  PathLogos: {Path.Combine(raiz, "Logos")}\n");
            var startup = new Startup(carpetaConfig);
            startup.init();
            Configuracion configuracion = Startup.Configuracion;

            using (IDbConnection conexion = startup.getConnection())
            {
                Guardar(conexion, configuracion, Path.Combine(raiz, "a.xml"), UUID_1, "2024-03-01T10:00:00", "1160.00");
                Guardar(conexion, configuracion, Path.Combine(raiz, "b.xml"), UUID_2, "2024-03-02T11:00:00", "580.00");

                // As a listing hands its rows to the report: the SAT source loads the stored
                // receipts, then the report parameters carry them.
                var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.LISTADO_SAT };
                var procedencia = new ProcedenciaFactory(busqueda, conexion, TipoVersion.CUATRO_CERO, configuracion).getAll();
                var parametros = new ParametrosBuilder()
                    .addTipoVersion(TipoVersion.CUATRO_CERO)
                    .addTipoFormato(TipoFormatoReporte.XLSX)
                    .addTipoReportes(TipoReportes.ReporteCompleto)
                    .addTipoProcedencia(TipoProcedencia.LISTADO_SAT)
                    .addPath(carpetaReporte)
                    .addIDBConnection(conexion)
                    .addConfiguraciones(configuracion)
                    .addParametrosSQL(busqueda)
                    .addTotalCFDIs(procedencia.comprobantes.Count())
                    .addComprobantes(procedencia.comprobantes)
                    .Build();

                // generar() ends by opening the written file with the desktop's viewer
                // (Process.Start, unguarded); under Mono with no viewer that throws Win32Exception
                // after the file is saved. Only that failure is let through.
                var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());
                Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
            }

            string archivo = Assert.Single(Directory.GetFiles(carpetaReporte, "*.xlsx"));
            var textos = new List<string>();
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                foreach (var celda in hoja.Cells[hoja.Dimension.Address])
                    textos.Add(celda.Text);
            }
            Assert.Contains(UUID_1, textos);
            Assert.Contains(UUID_2, textos);
        }

        /// <summary>
        /// As the SAT download stores a receipt (LoadWSSATManager.orquestar): the SAT listing row
        /// mapped from the import parameters, then the section loaders of LoadCFDI for the nodes
        /// these receipts carry, on a CFDI 4.0 read by the part 008 reader.
        /// </summary>
        private static void Guardar(IDbConnection conexion, Configuracion configuracion, string ruta, string uuid, string fecha, string total)
        {
            File.WriteAllText(ruta, Xml(uuid, fecha, total));
            var cfdi = new DeserializaCFDIFactory().selectTypeOfCFDI(ruta);
            var importacion = new ParametrosManagerCSReporter();
            importacion.addConnection(conexion);
            importacion.addConfiguracion(configuracion);
            importacion.addComprobanteCFDI(cfdi);
            importacion.addPathXML(ruta);
            importacion.addMovimiendo("Recibido");
            importacion.addStatus("Vigente");
            importacion.addTipoProcedencia(TipoProcedencia.LISTADO_SAT);
            importacion.addUUIDConsulta("7C1D2E3F-4A5B-4C6D-8E9F-0A1B2C3D4E5F");
            var parametros = new ParametrosManagerCSReporterSATBuilder(importacion);
            var validador = new ValidacionSAT(cfdi, "", configuracion);
            validador.validar();
            parametros.ValidacionesAPICFDI = validador.getValidacionComprobante();
            new CFDISATService(conexion, configuracion).add(CFDI_SAT_SATExtension.Maping(CFDI_SATXML_DtoExtension.Maping(parametros)));

            string guid = Guid.NewGuid().ToString();
            string uuidMayusculas = cfdi.getTimbreFiscal().getUUID().getUUIDMayusculas();
            cfdi.Status = "Vigente";
            cfdi.Movimiento = "Recibido";
            cfdi.FechaCancelacion = DateTime.MinValue;
            cfdi.PathFull = ruta;
            new LoadComprobante(conexion, configuracion).load(cfdi, TipoProcedencia.LISTADO_SAT, guid);
            new LoadEmisor(conexion, configuracion).load(cfdi.getEmisor(), TipoProcedencia.LISTADO_SAT, uuidMayusculas, guid);
            new LoadReceptor(conexion, configuracion).load(cfdi.getReceptor(), TipoProcedencia.LISTADO_SAT, uuidMayusculas, guid);
            new LoadImpuesto(conexion, configuracion).LoadCFDIToService(cfdi.getImporteImpuesto(), TipoProcedencia.LISTADO_SAT, uuidMayusculas, guid);
            new LoadTimbreFiscal(conexion, configuracion).load(cfdi.getTimbreFiscal(), TipoProcedencia.LISTADO_SAT, guid);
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
