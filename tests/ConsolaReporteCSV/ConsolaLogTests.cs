using System;
using System.Diagnostics;
using System.IO;
using Common.src.Utilerias.Security;
using Negocio;
using Tests.Support;
using Xunit;

namespace Tests.ConsolaReporteCSV
{
    public class ConsolaLogTests
    {
        /// <summary>
        /// Console 009 started as the README starts it, with a date that doesn't exist: the error its
        /// Main logs reaches the console through the NLog configuration shipped beside the program.
        /// Its settings folder (local application data) is the test's own.
        /// </summary>
        [Fact]
        public void UnaFechaInvalidaSeMuestraEnLaConsola()
        {
            const string baseDatos = "logs_consola009";
            TestDatabase.Fresh(baseDatos);
            string datos = Path.Combine(Path.GetTempPath(), baseDatos);
            string carpetaConfig = Path.Combine(datos, "CSReporterV3", "Config");
            Directory.CreateDirectory(carpetaConfig);
            File.WriteAllText(Path.Combine(carpetaConfig, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n");
            string json = "{\"RFCEmpresa\":\"AAA010101AAA\",\"isFecha\":true,\"FechaDesde\":\"2025-13-45\",\"FechaHasta\":\"2025-01-01\"}";
            var inicio = new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConsolaReporteCSV.exe")}\" \"{json.Replace("\"", "\\\"")}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            inicio.EnvironmentVariables["XDG_DATA_HOME"] = datos;

            string salida;
            using (Process consola = Process.Start(inicio))
            {
                salida = consola.StandardOutput.ReadToEnd();
                consola.WaitForExit();
            }

            Assert.Contains("|ERROR|ConsolaReporteCSV.Program|Could not convert string to DateTime: 2025-13-45", salida);
        }
    }
}
