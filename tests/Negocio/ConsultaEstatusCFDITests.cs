/*
 * Checks that the SAT status client sends its query to the URL held in ConfiguracionWS.URL_SETTING
 * and maps the SOAP answer into MetaStatus, using a local listener that returns a fixed envelope.
 */
using ConsultaEstatusCFDI;
using ConsultaEstatusCFDI.Impl;
using Xunit;

namespace Tests.Negocio
{
    public class ConsultaEstatusCFDITests
    {
        [Fact]
        public void ConsultaLeeElEstadoQueDevuelveElServicio()
        {
            // EsCancelable and EstatusCancelacion hold different texts, so swapping those two
            // mappings would fail the asserts.
            string respuesta = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><a:CodigoEstatus>S - Comprobante obtenido satisfactoriamente.</a:CodigoEstatus><a:EsCancelable>Cancelable con aceptación</a:EsCancelable><a:Estado>Cancelado</a:Estado><a:EstatusCancelacion>Cancelado sin aceptación</a:EstatusCancelacion></ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";
            using (SatListener sat = new SatListener((accion, cuerpo) => respuesta))
            {
                System.Environment.SetEnvironmentVariable(ConfiguracionWS.URL_SETTING, sat.Url);

                // total is given with a currency sign and a thousands separator, and uuid is in
                // lower case.
                IConsulta consulta = new ConsultaCFDISATImpl().consultar(new ParametrosConsulta
                {
                    rfcEmisor = "AAA010101AAA",
                    rfcReceptor = "BBB010101BBB",
                    total = "$1,500.50",
                    uuid = "6128396f-c09b-4ec6-8699-43c5f7e3b230",
                });

                Assert.True(consulta.isStatus());
                MetaStatus meta = consulta.getMetaStatus();
                Assert.Equal("Cancelado", meta.Estado);
                Assert.Equal("Cancelable con aceptación", meta.IsCancelable);
                Assert.Equal("Cancelado sin aceptación", meta.EstatusCancelacion);
                Assert.Equal("S - Comprobante obtenido satisfactoriamente.", meta.CodigoStatus);
                Assert.Equal("http://tempuri.org/IConsultaCFDIService/Consulta", sat.Recibidos[0].accion);
                // The query expression carries tt as 1500.50, without the sign or the comma, and
                // carries the UUID in upper case.
                Assert.Contains("?re=AAA010101AAA&rr=BBB010101BBB&tt=1500.50&id=6128396F-C09B-4EC6-8699-43C5F7E3B230", sat.Recibidos[0].cuerpo);
            }
            // Cleared so the setting no longer points later tests at this disposed listener.
            System.Environment.SetEnvironmentVariable(ConfiguracionWS.URL_SETTING, null);
        }
    }
}
