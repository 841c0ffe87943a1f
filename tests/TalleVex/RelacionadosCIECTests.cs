using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Common.src.Model.Parametros;
using global::TalleVex;
using Negocio;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.src.Servicio.Certificados;
using Tests.Negocio;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class RelacionadosCIECTests
    {
        /// <summary>
        /// Descargas › Descarga CIEC, normal search of the issued and received CFDIs (their XMLs): it finds a
        /// payment whose paid invoice is not stored, so the screen offers that folio
        /// (FormFoliosRelacionados); accepted, the search by folio downloads the invoice, which then
        /// no longer counts as not found. Each search leaves its history row.
        /// </summary>
        [Fact]
        public void ReintentaPorFolioLaFacturaPagadaQueNoSeEncontro()
        {
            IDbConnection conexion = PantallaCIEC.Arrancar("ciec_relacionados");
            DescargaCIECTests.RegistrarEmpresa(conexion);
            using (var gateway = new GatewayCIEC(DescargaCIECTests.Empresa, DescargaCIECTests.Ciec, RecepcionPagosTests.FacturaPPD, RecepcionPagosTests.Pago20))
            using (var dialogos = new Dialogos())
            using (var form1 = new Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                Form consulta = PantallaCIEC.Abrir(form1, "Descarga CIEC");
                // Issued and received (Todas): each CFDI takes its movement from its RFCs.
                PantallaCIEC.Control<ComboBox>(consulta, "cbMovimiento").SelectedIndex = 2;
                DescargaCIECTests.Consultar(consulta, 0, new DateTime(2024, 2, 15), new DateTime(2024, 2, 29), 0);

                Assert.Empty(dialogos.Mensajes);
                Assert.Equal(new[] { RecepcionPagosTests.UuidFactura }, dialogos.FoliosOfrecidos.Select(x => x.ToUpper()));
                PantallaCIEC.Cerrar(form1);
            }

            var historial = new ConsultasWSSATService(conexion, Startup.Configuracion).findAllCIECAsync(new ParametrosBusquedaSQL(), 0, 12).Result;
            Assert.Equal(
                new[] { "Búsqueda Normal|CIEC-1|1", "Búsqueda por Folio Fiscal|CIEC-2|1" },
                historial.Select(h => $"{h.Descripcion}|{h.UUID}|{h.TotalCFDIS}").OrderBy(x => x));
            Assert.Equal(
                new Dictionary<string, string> { [RecepcionPagosTests.UuidPago] = "CIEC-1|EMITIDA", [RecepcionPagosTests.UuidFactura] = "CIEC-2|EMITIDA" },
                DescargaCIECTests.ConsultaDeCadaCFDI("ciec_relacionados"));
            Assert.Empty(new ComprobantesNoRelacionadosService(conexion, Startup.Configuracion).getAll());
        }
    }
}
