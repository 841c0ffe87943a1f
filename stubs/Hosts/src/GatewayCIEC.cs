// Replacements of the outside servers (stubs/Hosts): the CIEC download gateway (SOLSAREN_URL, /v2/...). A search
// (by dates, movement, status, complement and counterpart RFC, or by folios) is answered from the CFDI store,
// withholdings included (their metadata tipo RETENCION, the way the program tells them from invoices),
// for a taxpayer whose RFC and CIEC are in contribuyentes.txt, and kept in solicitudes/ciec; progress, summary,
// pages of 100, each XML, the ZIP of the search and the accounting are computed from it. A wrong RFC/CIEC ends
// the search in FALLO_AUTENTICACION and the CIEC check (v2/auth) in autenticado false. Every handled call answers 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Hosts
{
    /// <summary>
    /// Imitates the CIEC download gateway over the files of Datos. A POST to /v2/consultar or
    /// /v2/buscadorFolios checks the RFC and CIEC against contribuyentes.txt, selects the matching
    /// CFDIs and withholdings at once, and saves the result as a ConsultaCIEC keyed by a new folio
    /// GUID. Every GET under /v2/consultas/&lt;folio&gt; or /v2/cfdi/&lt;folio&gt;/&lt;uuid&gt;
    /// reloads that saved record, so progress, summary, pages and the ZIP all reflect the same UUID
    /// list until repetir selects again. A search that fails authentication still gets a folio, but
    /// its list is empty and its progress reads FALLO_AUTENTICACION.
    /// </summary>
    internal class ConsultaCIEC
    {
        public string Folio, Rfc, IdContratacion;
        public bool Autenticado;
        public JObject Filtros;
        public List<string> Uuids = new List<string>();
    }

    internal class GatewayCIEC
    {
        private const int POR_PAGINA = 100;
        private readonly Datos _datos;

        public GatewayCIEC(Datos datos)
        {
            _datos = datos;
        }

        public Respuesta Atender(Peticion peticion)
        {
            string[] partes = peticion.Ruta.Trim('/').Split('/');
            if (peticion.Metodo == "POST")
            {
                switch (peticion.Ruta)
                {
                    case "/v2/consultar":
                    case "/v2/buscadorFolios":
                        return Consultar(peticion);
                    case "/v2/contabilizar":
                        ConsultaCIEC contada = _datos.Leer<ConsultaCIEC>("ciec", (string)JObject.Parse(peticion.Cuerpo)["uuid"]);
                        return contada == null ? NoEncontrado(peticion) : Respuesta.Json(200, new { data = new { count = contada.Uuids.Count.ToString() } });
                    case "/v2/v2/auth":
                        // El cliente manda la CIEC tal como se escribió (sin cifrar), como en las búsquedas.
                        JObject credenciales = JObject.Parse(peticion.Cuerpo);
                        return Respuesta.Json(200, new { autenticado = _datos.Contribuyente((string)credenciales["rfc"]) is Contribuyente c && c.Ciec == (string)credenciales["password"] });
                }
            }
            else if (peticion.Metodo == "GET" && partes.Length >= 3 && partes[0] == "v2")
            {
                ConsultaCIEC consulta = _datos.Leer<ConsultaCIEC>("ciec", partes[2]);
                if (consulta == null)
                    return NoEncontrado(peticion);
                if (partes[1] == "cfdi" && partes.Length == 4)
                {
                    Cfdi cfdi = consulta.Uuids.Contains(partes[3].ToUpperInvariant()) ? _datos.Almacen.Buscar(partes[3]) : null;
                    return cfdi == null ? NoEncontrado(peticion) : Respuesta.Texto(200, "text/xml; charset=utf-8", File.ReadAllText(cfdi.Ruta));
                }
                if (partes[1] == "consultas")
                {
                    string que = partes.Length > 3 ? partes[3] : "";
                    int paginas = (consulta.Uuids.Count + POR_PAGINA - 1) / POR_PAGINA;
                    if (que == "")
                        return new Respuesta { Codigo = 200, Tipo = "application/zip", Datos = Zip(consulta) };
                    if (que == "progreso")
                        return Respuesta.Json(200, new { estado = consulta.Autenticado ? "COMPLETADO" : "FALLO_AUTENTICACION", encontrados = consulta.Uuids.Count });
                    if (que == "resumen")
                        return Respuesta.Json(200, new { total = consulta.Uuids.Count, paginas });
                    if (que == "repetir")
                    {
                        Seleccionar(consulta);
                        return Respuesta.Json(200, new { estado = "COMPLETADO" });
                    }
                    if (int.TryParse(que, out int pagina))
                        return Respuesta.Json(200, Pagina(consulta, pagina, peticion.Base));
                }
            }
            return NoEncontrado(peticion);
        }

        private Respuesta Consultar(Peticion peticion)
        {
            JObject filtros = JObject.Parse(peticion.Cuerpo);
            string rfc = ((string)filtros["rfcContribuyente"] ?? "").Trim().ToUpperInvariant();
            Contribuyente contribuyente = _datos.Contribuyente(rfc);
            string ciec = (string)filtros["password"];
            filtros.Remove("password");
            string autorizacion = peticion.Encabezados["Authorization"] ?? "";
            ConsultaCIEC consulta = new ConsultaCIEC
            {
                Folio = Guid.NewGuid().ToString(),
                Rfc = rfc,
                // El contrato es el de quien llama: el id de su "Bearer id:llave".
                IdContratacion = autorizacion.StartsWith("Bearer ") ? autorizacion.Substring(7).Split(':')[0] : "",
                Autenticado = contribuyente != null && contribuyente.Ciec == ciec,
                Filtros = filtros,
            };
            Seleccionar(consulta);
            return Respuesta.Json(200, new { data = new { uuid = consulta.Folio, idContratacion = consulta.IdContratacion, contratacion = true, mensaje = "", error = (string)null } });
        }

        /// <summary>Guarda la consulta con los UUID que cumplen sus filtros (ninguno sin autenticar).</summary>
        private void Seleccionar(ConsultaCIEC consulta)
        {
            JObject f = consulta.Filtros;
            string rfc = consulta.Rfc;
            IEnumerable<Cfdi> cfdis = consulta.Autenticado ? _datos.Almacen.ConRetenciones : new Cfdi[0];
            if (f["folios"] is JArray folios)
            {
                HashSet<string> buscados = new HashSet<string>(folios.Select(x => ((string)x).Trim().ToUpperInvariant()));
                cfdis = cfdis.Where(c => buscados.Contains(c.Uuid) && (c.RfcEmisor == rfc || c.RfcReceptor == rfc));
            }
            else
            {
                string tipo = (string)f["tipo"] ?? "TODAS";
                string status = (string)f["status"] ?? "TODOS";
                string complemento = (string)f["complementos"] ?? "";
                string contraparte = ((string)f["rfcBusqueda"] ?? "").Trim().ToUpperInvariant();
                DateTime inicio = f["fechaInicio"]?.Type == JTokenType.Date ? (DateTime)f["fechaInicio"] : DateTime.MinValue;
                DateTime fin = f["fechaFin"]?.Type == JTokenType.Date ? (DateTime)f["fechaFin"] : DateTime.MaxValue;
                // Una fecha final sin hora cuenta el día entero.
                if (fin != DateTime.MaxValue && fin.TimeOfDay == TimeSpan.Zero)
                    fin = fin.AddDays(1).AddTicks(-1);
                cfdis = cfdis.Where(c =>
                    (tipo == "EMITIDAS" ? c.RfcEmisor == rfc : tipo == "RECIBIDAS" ? c.RfcReceptor == rfc : c.RfcEmisor == rfc || c.RfcReceptor == rfc)
                    && c.Fecha >= inicio && c.Fecha <= fin
                    && (status == "VIGENTE" ? !c.Cancelado : status == "CANCELADO" ? c.Cancelado : true)
                    && (complemento == "" || complemento == "AEROLINEAS" || c.TieneComplemento(complemento))
                    && (contraparte == "" || (c.RfcEmisor == rfc ? c.RfcReceptor : c.RfcEmisor) == contraparte));
            }
            consulta.Uuids = cfdis.Select(c => c.Uuid).ToList();
            _datos.Guardar("ciec", consulta.Folio, consulta);
        }

        private List<object> Pagina(ConsultaCIEC consulta, int pagina, string baseUrl)
        {
            Almacen almacen = _datos.Almacen;
            return consulta.Uuids.Skip((pagina - 1) * POR_PAGINA).Take(POR_PAGINA).Select(almacen.Buscar).Where(c => c != null)
                .Select(c => (object)new
                {
                    folio = c.Uuid,
                    emisor = new { rfc = c.RfcEmisor, razonSocial = c.NombreEmisor },
                    receptor = new { rfc = c.RfcReceptor, razonSocial = c.NombreReceptor },
                    PACCertificador = new { rfc = c.RfcPac },
                    fechaEmision = c.Fecha.ToString("s"),
                    fechaCertificacion = c.FechaTimbrado.ToString("s"),
                    fechaCancelacion = (string)null,
                    total = (double)c.Total,
                    tipo = c.Tipo,
                    status = c.Cancelado ? "Cancelado" : "Vigente",
                    url = baseUrl + "/v2/cfdi/" + consulta.Folio + "/" + c.Uuid,
                    cancelacion = new { status = c.EstatusCancelacion, cancelable = c.EsCancelable, motivo = (string)null, uuidSustitucion = (string)null, fecha = (string)null },
                }).ToList();
        }

        private byte[] Zip(ConsultaCIEC consulta)
        {
            Almacen almacen = _datos.Almacen;
            using (MemoryStream salida = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(salida, ZipArchiveMode.Create, true))
                {
                    foreach (Cfdi c in consulta.Uuids.Select(almacen.Buscar).Where(c => c != null))
                        zip.CreateEntryFromFile(c.Ruta, c.Uuid + ".xml");
                }
                return salida.ToArray();
            }
        }

        private static Respuesta NoEncontrado(Peticion peticion)
        {
            return Respuesta.Json(404, new { mensaje = "No existe " + peticion.Metodo + " " + peticion.Ruta });
        }
    }
}
