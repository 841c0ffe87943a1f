// Replacements of the outside servers (stubs/Hosts): the SAT documents service (BUZON_TRIBUTARIO_URL), tax
// status certificate (CSF) and compliance opinion (OC). POST /buzon-tributario/csf (or /c32d) opens a request for
// X_RFC/X_CIEC; GET /queries/<id> answers EXITO with the document id when the RFC is in contribuyentes.txt with
// that CIEC (else ERROR_CREDENCIALES); GET /csf/<document> (or /c32d/<document>) returns a one-page PDF (PDFsharp)
// with the taxpayer's data.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace Hosts
{
    internal class BuzonTributario
    {
        private static readonly object CandadoFuentes = new object();
        private readonly Datos _datos;
        /// <summary>id de la solicitud → RFC y CIEC pedidos.</summary>
        private readonly ConcurrentDictionary<string, Tuple<string, string>> _solicitudes = new ConcurrentDictionary<string, Tuple<string, string>>();

        public BuzonTributario(Datos datos)
        {
            _datos = datos;
        }

        public Respuesta Atender(Peticion peticion)
        {
            string[] partes = peticion.Ruta.Trim('/').Split('/');
            if (peticion.Metodo == "POST" && (peticion.Ruta == "/buzon-tributario/csf" || peticion.Ruta == "/buzon-tributario/c32d"))
            {
                JObject cuerpo = JObject.Parse(peticion.Cuerpo);
                string rfc = (string)cuerpo["X_RFC"], ciec = (string)cuerpo["X_CIEC"];
                if (string.IsNullOrWhiteSpace(rfc) || string.IsNullOrEmpty(ciec))
                    return Respuesta.Json(400, new { mensaje = "Se requieren X_RFC y X_CIEC" });
                string id = Guid.NewGuid().ToString("N");
                _solicitudes[id] = Tuple.Create(rfc.Trim().ToUpperInvariant(), ciec);
                return Respuesta.Json(201, new { id, status = "EN_PROCESO" });
            }
            if (peticion.Metodo == "GET" && partes.Length == 2 && _solicitudes.TryGetValue(partes[1], out var solicitud))
            {
                Contribuyente contribuyente = _datos.Contribuyente(solicitud.Item1);
                bool valido = contribuyente != null && contribuyente.Ciec == solicitud.Item2;
                if (partes[0] == "queries")
                {
                    return valido
                        ? Respuesta.Json(200, new { id = partes[1], status = "EXITO", mensaje = "", document = new { id = partes[1] } })
                        : Respuesta.Json(200, new { id = partes[1], status = "ERROR_CREDENCIALES", mensaje = "RFC o CIEC incorrectos", document = (object)null });
                }
                if ((partes[0] == "csf" || partes[0] == "c32d") && valido)
                    return Respuesta.Json(200, new { id = partes[1], pdf = Convert.ToBase64String(Pdf(contribuyente, partes[0] == "csf")) });
            }
            return Respuesta.Json(404, new { mensaje = "No existe " + peticion.Metodo + " " + peticion.Ruta });
        }

        private static byte[] Pdf(Contribuyente c, bool esCsf)
        {
            lock (CandadoFuentes)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new SegoeWpFontResolver();
            }
            PdfDocument documento = new PdfDocument();
            string nombre = esCsf ? "CONSTANCIA DE SITUACIÓN FISCAL" : "OPINIÓN DEL CUMPLIMIENTO DE OBLIGACIONES FISCALES";
            documento.Info.Title = nombre + " " + c.Rfc;
            PdfPage pagina = documento.AddPage();
            XPdfFontOptions opciones = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            XFont titulo = new XFont("Segoe WP", 14, XFontStyleEx.Bold, opciones);
            XFont texto = new XFont("Segoe WP", 10, XFontStyleEx.Regular, opciones);
            using (XGraphics g = XGraphics.FromPdfPage(pagina))
            {
                double y = 60;
                g.DrawString(nombre, titulo, XBrushes.Black, 50, y);
                y += 30;
                foreach (string linea in new[]
                {
                    "RFC: " + c.Rfc,
                    "Nombre, denominación o razón social: " + c.Nombre,
                    "Régimen fiscal: " + c.Regimen,
                    "Código postal del domicilio fiscal: " + c.CodigoPostal,
                    "Estatus en el padrón: " + c.Estatus,
                    "Lugar y fecha de emisión: " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy", new CultureInfo("es-MX")),
                })
                {
                    g.DrawString(linea, texto, XBrushes.Black, 50, y);
                    y += 18;
                }
            }
            using (MemoryStream salida = new MemoryStream())
            {
                documento.Save(salida, false);
                return salida.ToArray();
            }
        }
    }
}
