// Replacements of the outside servers (stubs/Hosts): one request as the hosts read it, their answer, and the
// loop step that reads a request, hands it to its host and writes the answer (one log line per request).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Hosts
{
    internal class Peticion
    {
        public string Metodo;
        public string Ruta;
        public NameValueCollection Consulta;
        public NameValueCollection Encabezados;
        public string Cuerpo;
        /// <summary>http://127.0.0.1:PUERTO de este host, para las direcciones que se devuelven.</summary>
        public string Base;
    }

    internal class Respuesta
    {
        public int Codigo;
        public string Tipo;
        public byte[] Datos;

        public static Respuesta Json(int codigo, object valor)
        {
            return Texto(codigo, "application/json; charset=utf-8", JsonConvert.SerializeObject(valor));
        }

        public static Respuesta Xml(int codigo, string xml)
        {
            return Texto(codigo, "text/xml; charset=utf-8", xml);
        }

        public static Respuesta Texto(int codigo, string tipo, string texto)
        {
            return new Respuesta { Codigo = codigo, Tipo = tipo, Datos = Encoding.UTF8.GetBytes(texto) };
        }
    }

    internal static class Http
    {
        public static void Atender(HttpListenerContext contexto, Func<Peticion, Respuesta> host)
        {
            HttpListenerRequest entrada = contexto.Request;
            Respuesta respuesta;
            try
            {
                Peticion peticion = new Peticion
                {
                    Metodo = entrada.HttpMethod,
                    Ruta = entrada.Url.AbsolutePath,
                    Consulta = entrada.QueryString,
                    Encabezados = entrada.Headers,
                    Base = "http://127.0.0.1:" + entrada.LocalEndPoint.Port,
                };
                using (StreamReader lector = new StreamReader(entrada.InputStream, Encoding.UTF8))
                    peticion.Cuerpo = lector.ReadToEnd();
                respuesta = host(peticion);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                respuesta = Respuesta.Json(500, new { mensaje = ex.Message });
            }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " :" + entrada.LocalEndPoint.Port + " " + entrada.HttpMethod + " "
                + entrada.Url.PathAndQuery + " -> " + respuesta.Codigo);
            try
            {
                contexto.Response.StatusCode = respuesta.Codigo;
                contexto.Response.ContentType = respuesta.Tipo;
                contexto.Response.ContentLength64 = respuesta.Datos.Length;
                contexto.Response.OutputStream.Write(respuesta.Datos, 0, respuesta.Datos.Length);
                contexto.Response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("No se pudo contestar: " + ex.Message);
            }
        }
    }
}
