using System;
using System.Collections.Generic;
using System.IO;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using OfficeOpenXml;
using Reporteador.src.IO.ReportePersonalizado.XLSX;
using Reporteador.src.Parametros;
using Xunit;

namespace Tests.Reporteador
{
    public class ReportePersonalizadoNominaTests
    {
        /// <summary>
        /// The payroll level of the custom report: the "Percepciones" marker expands into its detail
        /// columns and each perception of the receipt gets its own row under them, with the
        /// invoice and payroll columns repeated.
        /// </summary>
        [Fact]
        public void NivelNomina_UnRenglonPorPercepcionBajoSusColumnas()
        {
            const string uuid = "9C3D0000-0001-4000-8000-000000000001";
            var nomina = new NominaModel { UUID = uuid, TipoNomina = "O" };
            nomina.Percepciones.PercepcionesReporte = new List<PercepcionReporteModel>
            {
                new PercepcionReporteModel { UUID = uuid, TipoPercepcion = "001", Clave = "P001", Concepto = "Sueldo", ImporteGravado = 5000, ImporteExento = 0 },
                new PercepcionReporteModel { UUID = uuid, TipoPercepcion = "019", Clave = "P019", Concepto = "Horas extra", ImporteGravado = 300, ImporteExento = 200 },
            };
            var cuerpo = new ParametrosReporteBuilder
            {
                TipoFormatoReporte = TipoFormatoReporte.XLSX,
                TipoReporteEspecializado = TipoReportePersonalizado.NivelComprobanteNomina,
                ParametrosReporteNomina = new List<ParametrosReporteNomina>
                {
                    new ParametrosReporteNomina
                    {
                        Comprobante = new ComprobanteModel { UUID = uuid, Fecha = new DateTime(2024, 3, 15), Status = "Vigente", Tipo = "N", TimbreFiscal = new TimbreFiscalModel { UUID = uuid } },
                        Nomina12 = nomina
                    }
                },
                PercepcionesEncabezados12 = new List<PercepcionReporteModel> { new PercepcionReporteModel { Clave = "P001" } },
                ListaColumnasTodasSeleccionadas = new List<string> { "UUID", "Nómina | Tipo Nomina", "Nómina | Percepciones" },
                ListaColumnasNominaSeleccionadas = new List<string> { "Nómina | Tipo Nomina", "Nómina | Percepciones" },
            };
            var ruta = Path.Combine(Path.GetTempPath(), "test019nomina_" + Guid.NewGuid().ToString("N") + ".xlsx");

            using (var reporte = new ReportePersonalizadoExcel())
            {
                reporte.create(cuerpo).save(ruta);
            }

            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                var encabezados = new List<string>();
                for (int columna = 1; columna <= hoja.Dimension.End.Column; columna++)
                    encabezados.Add(hoja.Cells[1, columna].Text);
                int tipo = encabezados.IndexOf("Nómina | Tipo") + 1;
                int clave = encabezados.IndexOf("Nómina | Clave") + 1;
                Assert.DoesNotContain("Nómina | Percepciones", encabezados);
                Assert.True(tipo > 0 && clave > 0);
                Assert.Equal(3, hoja.Dimension.End.Row);
                Assert.Equal(new[] { "001", "019" }, new[] { hoja.Cells[2, tipo].Text, hoja.Cells[3, tipo].Text });
                Assert.Equal(new[] { "P001", "P019" }, new[] { hoja.Cells[2, clave].Text, hoja.Cells[3, clave].Text });
                Assert.Equal(uuid, hoja.Cells[3, encabezados.IndexOf("UUID") + 1].Text);
                Assert.Equal("O", hoja.Cells[3, encabezados.IndexOf("Nómina | Tipo Nomina") + 1].Text);
            }
        }
    }
}
