using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Common.src.Model;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Security;
using global::TalleVex;
using global::TalleVex.src.Formularios.Generardor_Consultas;
using Negocio;
using Negocio.src.Models.Auth;
using Negocio.src.Servicio.Auth;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Servicio.DrariVex;
using src.Negocio.Servicio;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class DescargaCIECTests
    {
        internal const string Empresa = "EKU9003173C9";
        internal const string Ciec = "ciec-eku";
        private const string UuidMarzo = "6C1A0000-0003-4000-8000-00000000F003";
        private const string UuidAbril = "6C1A0000-0004-4000-8000-00000000F004";

        /// <summary>The company registered with its CIEC, as Descargas › Empresas CIEC leaves it.</summary>
        internal static void RegistrarEmpresa(IDbConnection conexion)
        {
            new EmpresaDalrozoService(conexion, Startup.Configuracion).add(new EmpresaDALROZOModel { RFC = Empresa, Password = Ciec, RazonSocial = "ESCUELA KEMPER URGATE" });
        }

        /// <summary>Fills Descargas › Descarga CIEC and runs it.</summary>
        internal static void Consultar(Form consulta, int busqueda, DateTime desde, DateTime hasta, int tipoDato, string valores = "")
        {
            PantallaCIEC.Control<ComboBox>(consulta, "cbBusqueda").SelectedIndex = busqueda;
            PantallaCIEC.Control<DateTimePicker>(consulta, "dtFechaInicial").Value = desde;
            PantallaCIEC.Control<DateTimePicker>(consulta, "dtFechaFinal").Value = hasta;
            PantallaCIEC.Control<ComboBox>(consulta, "cbTipoDato").SelectedIndex = tipoDato;
            PantallaCIEC.Escribir(consulta, "txtBusqueda", valores);
            PantallaCIEC.Control<Button>(consulta, "btConsultar").PerformClick();
        }

        internal static Dictionary<string, string> ConsultaDeCadaCFDI(string baseDatos)
        {
            var resultado = new Dictionary<string, string>();
            using (var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database={baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            using (var comando = conexion.CreateCommand())
            {
                conexion.Open();
                comando.CommandText = "SELECT UUID, CONCAT(UUIDConsulta, '|', Movimiento) FROM cfdi_sat";
                using (var lector = comando.ExecuteReader())
                    while (lector.Read())
                        resultado[lector.GetString(0).ToUpper()] = lector.GetString(1);
            }
            return resultado;
        }

        /// <summary>
        /// Descargas › Descarga CIEC of the registered company over the gateway: a search by
        /// counterpart RFC (metadata) and the reading of an earlier query by its UUID (XMLs) each store
        /// the CFDIs they found under their query and leave their row in the CIEC query history, which
        /// the screen then shows. (The normal search and the search by folio run in
        /// RelacionadosCIECTests.)
        /// </summary>
        [Fact]
        public void PorRFCYPorUUIDDeConsultaGuardaLoEncontradoYQuedaEnElHistorial()
        {
            IDbConnection conexion = PantallaCIEC.Arrancar("ciec_descarga");
            RegistrarEmpresa(conexion);
            string facturaMarzo = RecepcionPagosTests.FacturaPPD.Replace(RecepcionPagosTests.UuidFactura, UuidMarzo)
                .Replace("Fecha=\"2024-02-01T09:00:00\"", "Fecha=\"2024-03-05T09:00:00\"").Replace("Rfc=\"XIA190128J61\"", "Rfc=\"XAXX010101000\"");
            // Received: the earlier query is read with the screen's movement left at Emitidas.
            string facturaAbril = RecepcionPagosTests.FacturaPPD.Replace(RecepcionPagosTests.UuidFactura, UuidAbril)
                .Replace("Fecha=\"2024-02-01T09:00:00\"", "Fecha=\"2024-04-02T09:00:00\"")
                .Replace("Emisor Rfc=\"EKU9003173C9\"", "Emisor Rfc=\"XIA190128J61\"").Replace("Receptor Rfc=\"XIA190128J61\"", "Receptor Rfc=\"EKU9003173C9\"");
            using (var gateway = new GatewayCIEC(Empresa, Ciec, RecepcionPagosTests.FacturaPPD, facturaMarzo, facturaAbril))
            using (var dialogos = new Dialogos())
            using (var form1 = new Form1(conexion, Startup.Configuracion))
            {
                gateway.Consulta("CONSULTA-PREVIA", UuidAbril);
                form1.Show();
                Form consulta = PantallaCIEC.Abrir(form1, "Descarga CIEC");
                Consultar(consulta, 2, new DateTime(2024, 2, 1), new DateTime(2024, 3, 31), 1, "XAXX010101000");
                Consultar(consulta, 3, DateTime.Today, DateTime.Today, 0, "CONSULTA-PREVIA");

                Assert.Empty(dialogos.Mensajes);
                Assert.Equal(2, form1.OwnedForms.OfType<HistorialConsultasForm>().Count());
                PantallaCIEC.Cerrar(form1);
            }

            var historial = new ConsultasWSSATService(conexion, Startup.Configuracion).findAllCIECAsync(new ParametrosBusquedaSQL(), 0, 12).Result;
            Assert.Equal(
                new[] { "Búsqueda por RFC|CIEC-1|1", "Búsqueda por UUUID de Consulta|CONSULTA-PREVIA|1" },
                historial.Select(h => $"{h.Descripcion}|{h.UUID}|{h.TotalCFDIS}").OrderBy(x => x));
            Assert.Equal(
                new Dictionary<string, string> { [UuidMarzo] = "CIEC-1|EMITIDA", [UuidAbril] = "CONSULTA-PREVIA|RECIBIDA" },
                ConsultaDeCadaCFDI("ciec_descarga"));
        }

        /// <summary>
        /// With an ISO licence the download goes through the ISO family, whose API key comes from the
        /// account service: behind an ISO sign-in, its stand-in refuses, the screen shows the refusal
        /// and nothing reaches the gateway.
        /// </summary>
        [Fact]
        public void ConLicenciaISOMuestraElRechazoDelServicioDeCuentas()
        {
            IDbConnection conexion = PantallaCIEC.Arrancar("ciec_iso", "Extras:\n  TipoLicenciamiento: ISO\n");
            RegistrarEmpresa(conexion);
            // What an ISO sign-in stores besides the credentials: the session token.
            new TokenService(conexion, Startup.Configuracion).add(new TokensModel
            {
                Token = EncryptAESHelp.EncryptKey("sesion"),
                TokenRefresh = EncryptAESHelp.EncryptKey("renovar"),
                IdAutenticacion = new AutenticacionService(conexion, Startup.Configuracion).getFirst().IdAutenticacion
            });
            using (var gateway = new GatewayCIEC(Empresa, Ciec, RecepcionPagosTests.FacturaPPD))
            using (var dialogos = new Dialogos())
            using (var form1 = new Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                Form consulta = PantallaCIEC.Abrir(form1, "Descarga CIEC");
                Consultar(consulta, 0, new DateTime(2024, 2, 1), new DateTime(2024, 2, 10), 0);

                Assert.Equal("El servicio de cuentas no está disponible: acceso rechazado", Assert.Single(dialogos.Mensajes));
                Assert.Empty(gateway.Requests);
                PantallaCIEC.Cerrar(form1);
            }
            Assert.Empty(new ConsultasWSSATService(conexion, Startup.Configuracion).findAllCIECAsync(new ParametrosBusquedaSQL(), 0, 12).Result);
        }
    }
}
