/*
 * Checks the blacklist client against a LocalServer that answers one canned taxpayer. consultar
 * builds the request path from the RFC and maps the JSON, including its enum strings, onto
 * Contribuyente and its incidence lists.
 */
using BlackList;
using BlackList.Impl;
using Common.src.Enum;
using Xunit;

namespace Tests.Clients
{
    public class BlackListTests
    {
        [Fact]
        public void ConsultarReadsTheTaxpayerAndItsIncidences()
        {
            // The values FISICA, FIRMES and DEFINITIVO must match names in TipoPersona, Supuesto
            // and Situacion for the asserts below, while monto is read back as the string 1500.00.
            string answer = "{\"CONTRIBUYENTE\":{\"rfc\":\"AAA010101AAA\",\"razonSocial\":\"EMPRESA DEMO\",\"tipoPersona\":\"FISICA\","
                + "\"incidencias\":{\"creditos\":[{\"idCredito\":7,\"supuesto\":\"FIRMES\",\"monto\":\"1500.00\"}],"
                + "\"operacionInexistente\":[{\"situacion\":\"DEFINITIVO\",\"numeroOficioPresuncion\":\"500-05-2020\"}]}}}";
            using (var server = new LocalServer("BLACKLIST_URL", r => LocalServer.Answer(200, answer)))
            {
                IConsulta consulta = new BlackListImpl(new Credenciales("CONTRATO", "secreto")).consultar(new Parametros("AAA010101AAA"));

                Assert.Equal("/csblacklist/publicados/AAA010101AAA", server.Requests[0].Url.AbsolutePath);
                Assert.True(consulta.isConsultaBlackList());
                Contribuyente contribuyente = consulta.getContribuyente();
                Assert.Equal(TipoPersona.FISICA, contribuyente.tipoPersona);
                Assert.Equal(Supuesto.FIRMES, contribuyente.incidencias.creditos[0].supuesto);
                Assert.Equal("1500.00", contribuyente.incidencias.creditos[0].monto);
                Assert.Equal(Situacion.DEFINITIVO, contribuyente.incidencias.operacionInexistente[0].situacion);
            }
        }
    }
}
