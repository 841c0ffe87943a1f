// Replacements of the outside servers the clients call (stubs/Hosts). Started with a data folder, it serves
// each host on its own port of 127.0.0.1 (from the first port given, 8700 by default) and prints the
// `export VARIABLE=http://127.0.0.1:PORT` lines that point the program's clients at them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace Hosts
{
    /// <summary>
    /// One HttpListener is bound to every prefix, and a map from port to handler is kept beside it.
    /// Each accepted request is queued on the thread pool and routed by the local port it arrived
    /// on, so handlers can run at the same time. The loop blocks waiting for the next request.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("Uso: mono Hosts.exe <carpeta de datos> [primer puerto, 8700]");
                return 1;
            }
            Datos datos = new Datos(Path.GetFullPath(args[0]));
            int puerto = args.Length > 1 ? int.Parse(args[1]) : 8700;

            // En este orden, un puerto cada uno a partir del primero.
            var servicios = new List<KeyValuePair<string, Func<Peticion, Respuesta>>>
            {
                Servicio("SAT_ESTATUS_CFDI_URL", new EstatusCFDI(datos).Atender),
                Servicio("SAT_DESCARGA_MASIVA_URL", new DescargaMasiva(datos).Atender),
                Servicio("SOLSAREN_URL", new GatewayCIEC(datos).Atender),
                Servicio("BUZON_TRIBUTARIO_URL", new BuzonTributario(datos).Atender),
                Servicio("BLACKLIST_URL", new ListaNegra(datos).Atender),
                Servicio("VALIDARRFC_URL", new ValidarRFC(datos).AtenderEstatus),
                Servicio("VALIDARRFC_REGIMEN_URL", new ValidarRFC(datos).AtenderRegimen),
                Servicio("TELEFONO_URL", new Telefono(datos).Atender),
                Servicio("DRARIVEX_URL", Rechazos.Licencia),
                Servicio("BELVARO_URL", Rechazos.Registro),
            };

            var porPuerto = new Dictionary<int, Func<Peticion, Respuesta>>();
            HttpListener listener = new HttpListener();
            List<string> exports = new List<string>();
            foreach (var servicio in servicios)
            {
                listener.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
                porPuerto[puerto] = servicio.Value;
                exports.Add("export " + servicio.Key + "=http://127.0.0.1:" + puerto);
                puerto++;
            }
            listener.Start();
            Console.WriteLine("# Datos: " + datos.Carpeta);
            foreach (string linea in exports)
                Console.WriteLine(linea);

            while (listener.IsListening)
            {
                HttpListenerContext contexto = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Http.Atender(contexto, porPuerto[contexto.Request.LocalEndPoint.Port]));
            }
            return 0;
        }

        private static KeyValuePair<string, Func<Peticion, Respuesta>> Servicio(string variable, Func<Peticion, Respuesta> atender)
        {
            return new KeyValuePair<string, Func<Peticion, Respuesta>>(variable, atender);
        }
    }
}
