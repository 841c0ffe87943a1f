/*
 * Imports one CFDI 4.0 payroll receipt into a fresh database and reads the employee catalogue back
 * through ProcedenciaFactory. It then builds report parameters the way the catalogue dialog does
 * and generates an .xlsx into a temporary folder. Finally it opens that file with EPPlus and looks
 * for the employee's RFC and name. Nomina12 and UuidNomina must agree, because the receipt's
 * TimbreFiscalDigital embeds the UUID constant.
 */
using System;
using System.Collections.Generic;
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
    public class CatalogoEmpleadosReporteTests
    {
        /// <summary>
        /// The same value is concatenated into the TimbreFiscalDigital UUID attribute of Nomina12
        /// and passed as the key to Importar.
        /// </summary>
        internal const string UuidNomina = "6C1A0000-0004-4000-8000-00000000B004";

        /// <summary>
        /// The cfdi:Receptor's Rfc and Nombre are the two texts the test later expects in the
        /// spreadsheet.
        /// </summary>
        internal const string Nomina12 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:nomina12=""http://www.sat.gob.mx/nomina12"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""N"" Folio=""8"" Fecha=""2024-05-15T12:00:00"" NoCertificado=""30001000000500003416"" Sello=""c2VsbG8="" Certificado=""MIIB""
  SubTotal=""5000.00"" Descuento=""500.00"" Moneda=""MXN"" Total=""4500.00"" TipoDeComprobante=""N"" Exportacion=""01"" MetodoPago=""PUE"" LugarExpedicion=""06000"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XOJI740919U48"" Nombre=""INGRID XODAR JIMENEZ"" DomicilioFiscalReceptor=""76028"" RegimenFiscalReceptor=""605"" UsoCFDI=""CN01""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111505"" Cantidad=""1"" ClaveUnidad=""ACT"" Descripcion=""Pago de nómina"" ValorUnitario=""5000.00"" Importe=""5000.00"" Descuento=""500.00"" ObjetoImp=""01""/>
  </cfdi:Conceptos>
  <cfdi:Complemento>
    <nomina12:Nomina Version=""1.2"" TipoNomina=""O"" FechaPago=""2024-05-15"" FechaInicialPago=""2024-05-01"" FechaFinalPago=""2024-05-15"" NumDiasPagados=""15"" TotalPercepciones=""5000.00"" TotalDeducciones=""500.00"">
      <nomina12:Receptor Curp=""XOJI740919MDFDMN04"" TipoContrato=""01"" TipoRegimen=""02"" NumEmpleado=""120"" PeriodicidadPago=""04"" ClaveEntFed=""JAL""/>
      <nomina12:Percepciones TotalSueldos=""5000.00"" TotalGravado=""5000.00"" TotalExento=""0.00"">
        <nomina12:Percepcion TipoPercepcion=""001"" Clave=""001"" Concepto=""Sueldo"" ImporteGravado=""5000.00"" ImporteExento=""0.00""/>
      </nomina12:Percepciones>
      <nomina12:Deducciones TotalImpuestosRetenidos=""500.00"">
        <nomina12:Deduccion TipoDeduccion=""002"" Clave=""002"" Concepto=""ISR"" Importe=""500.00""/>
      </nomina12:Deducciones>
    </nomina12:Nomina>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""" + UuidNomina + @""" FechaTimbrado=""2024-05-15T12:01:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""30001000000500003456"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";

        /// <summary>
        /// Employees catalogue report as FormEmpleadosCatalogos.selectReporteador builds it from
        /// the catalogue report dialog (employee catalogue, .xlsx, a folder): the employee that a
        /// payroll import put in the catalogue comes out in the file.
        /// </summary>
        [Fact]
        public void ReporteCatalogoEmpleados_Xlsx_EscribeElEmpleadoImportado()
        {
            // The issuer RFC of Nomina12 is passed in the company list given to Importar.
            var startup = Importacion.Importar("catal_empleados", new[] { "EKU9003173C9" }, (UuidNomina, Nomina12));
            var conexion = startup.getConnection();
            // A new Guid per run keeps the folder empty, so Assert.Single below sees only the file
            // this test writes.
            string carpeta = Path.Combine(Path.GetTempPath(), "catal_empleados_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            // These are the values the dialog supplies; the connection, source and employees are
            // added at the step after the catalogue is read.
            var dialogo = new ParametrosBuilder()
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addTipoReportes(TipoReportes.REPORTE_EMPLEADOS)
                .addTipoCatalogo(TipoCatalogo.Empleado)
                .addListaComplementosRetencion(new List<string>())
                .addPath(carpeta);

            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.Catalogo };
            // With TipoProcedencia.Catalogo and the Empleado catalogue type, the source's
            // employees list is what the import stored.
            var procedencia = new ProcedenciaFactory(busqueda, conexion, dialogo.TipoCatalogo, global::Negocio.Startup.Configuracion).getAll();
            // TipoReportes is given again here, as EMPLEADOS, on the same builder before Build.
            var parametros = dialogo
                .addIDBConnection(conexion)
                .addTipoProcedencia(busqueda.TipoProcedencia)
                .addTipoReportes(TipoReportes.EMPLEADOS)
                .addEmpleados(procedencia.empleados).Build();
            // generar opens the saved file with the desktop viewer, and with no viewer that throws
            // Win32Exception after the file is written. Any other exception fails the assertion,
            // and its text becomes the message.
            var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());
            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());

            // Assert.Single both returns the path and fails if zero or several .xlsx files were
            // written.
            string archivo = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                // Worksheets is indexed from 1 in this EPPlus API, so this is the first sheet.
                var hoja = paquete.Workbook.Worksheets[1];
                // Dimension.Address spans the used range, and Text is each cell's displayed value.
                var textos = hoja.Cells[hoja.Dimension.Address].Select(c => c.Text).ToList();
                Assert.Contains("XOJI740919U48", textos);
                Assert.Contains("INGRID XODAR JIMENEZ", textos);
            }
        }
    }
}
