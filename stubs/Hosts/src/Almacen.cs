// Replacements of the outside servers (stubs/Hosts): the SAT's CFDI store, read from the folder of CFDI
// XMLs (versions 3.2, 3.3 and 4.0), withholdings (Retenciones 1.0 and 2.0, Tipo RETENCION; only the CIEC
// gateway serves them) and the cancelled-UUID list. It is read again when a file changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Hosts
{
    internal class Cfdi
    {
        public string Uuid, RfcEmisor, NombreEmisor, RfcReceptor, NombreReceptor, TotalTexto, Tipo, Sello, RfcPac, Ruta;
        public decimal Total;
        public DateTime Fecha, FechaTimbrado;
        public List<string> Complementos = new List<string>();
        public List<string> ACuentaTerceros = new List<string>();
        public bool Cancelado;
        public bool Retencion => Tipo == "RETENCION";
        public string EstatusCancelacion = "", EsCancelable = "Cancelable sin aceptación";

        /// <summary>
        /// El complemento pedido (p. ej. "nomina12", "RECEPCION_PAGOS", "ComercioExterior") contra los
        /// nombres de los complementos del CFDI, solo letras y sin mayúsculas: uno contiene al otro.
        /// </summary>
        public bool TieneComplemento(string complemento)
        {
            string pedido = Letras(complemento);
            return Complementos.Select(Letras).Any(c => c.Length > 0 && (pedido.Contains(c) || c.Contains(pedido)));
        }

        private static string Letras(string texto)
        {
            return Regex.Replace(texto ?? "", "[^A-Za-z]", "").ToUpperInvariant();
        }
    }

    internal class Almacen
    {
        private const string NS_TFD = "http://www.sat.gob.mx/TimbreFiscalDigital";
        private static readonly object Candado = new object();
        private static string _firma;
        private static Almacen _actual;

        public readonly Dictionary<string, Cfdi> PorUuid = new Dictionary<string, Cfdi>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Los comprobantes (sin retenciones), por fecha.</summary>
        public IEnumerable<Cfdi> Todos => ConRetenciones.Where(c => !c.Retencion);

        public IEnumerable<Cfdi> ConRetenciones => PorUuid.Values.OrderBy(c => c.Fecha).ThenBy(c => c.Uuid);

        public Cfdi Buscar(string uuid)
        {
            return uuid != null && PorUuid.TryGetValue(uuid.Trim(), out Cfdi cfdi) ? cfdi : null;
        }

        public static Almacen Cargar(string carpeta, string cancelados)
        {
            string[] archivos = Directory.Exists(carpeta) ? Directory.GetFiles(carpeta, "*.xml", SearchOption.AllDirectories) : new string[0];
            string firma = archivos.Length + "|" + string.Join("|", archivos.Select(a => File.GetLastWriteTimeUtc(a).Ticks))
                + "|" + (File.Exists(cancelados) ? File.GetLastWriteTimeUtc(cancelados).Ticks : 0);
            lock (Candado)
            {
                if (firma != _firma)
                {
                    _actual = Leer(archivos, cancelados);
                    _firma = firma;
                }
                return _actual;
            }
        }

        private static Almacen Leer(string[] archivos, string cancelados)
        {
            Almacen almacen = new Almacen();
            foreach (string archivo in archivos)
            {
                try
                {
                    Cfdi cfdi = LeerCfdi(archivo);
                    if (cfdi != null)
                        almacen.PorUuid[cfdi.Uuid] = cfdi;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("CFDI no leído " + archivo + ": " + ex.Message);
                }
            }
            if (File.Exists(cancelados))
            {
                foreach (string linea in File.ReadAllLines(cancelados))
                {
                    string[] campos = linea.Split(';').Select(c => c.Trim()).ToArray();
                    Cfdi cfdi = linea.TrimStart().StartsWith("#") ? null : almacen.Buscar(campos[0]);
                    if (cfdi == null)
                        continue;
                    cfdi.Cancelado = true;
                    cfdi.EstatusCancelacion = campos.Length > 1 && campos[1] != "" ? campos[1] : "Cancelado sin aceptación";
                    cfdi.EsCancelable = campos.Length > 2 && campos[2] != "" ? campos[2] : "Cancelable sin aceptación";
                }
            }
            Console.WriteLine("# Almacén: " + almacen.PorUuid.Count + " CFDI, " + almacen.PorUuid.Values.Count(c => c.Retencion) + " retenciones, "
                + almacen.PorUuid.Values.Count(c => c.Cancelado) + " cancelados");
            return almacen;
        }

        private static Cfdi LeerCfdi(string archivo)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(archivo);
            XmlElement comprobante = doc.DocumentElement;
            XmlElement timbre = doc.GetElementsByTagName("TimbreFiscalDigital", NS_TFD)[0] as XmlElement;
            if (comprobante?.LocalName == "Retenciones" && timbre != null)
                return LeerRetencion(archivo, comprobante, timbre);
            if (comprobante?.LocalName != "Comprobante" || timbre == null)
                return null;
            XmlElement emisor = Hijo(comprobante, "Emisor");
            XmlElement receptor = Hijo(comprobante, "Receptor");
            Cfdi cfdi = new Cfdi
            {
                Ruta = archivo,
                Uuid = Atributo(timbre, "UUID").ToUpperInvariant(),
                RfcEmisor = Atributo(emisor, "Rfc").ToUpperInvariant(),
                NombreEmisor = Atributo(emisor, "Nombre"),
                RfcReceptor = Atributo(receptor, "Rfc").ToUpperInvariant(),
                NombreReceptor = Atributo(receptor, "Nombre"),
                TotalTexto = Atributo(comprobante, "Total"),
                Sello = Atributo(comprobante, "Sello"),
                RfcPac = Atributo(timbre, "RfcProvCertif"),
                Fecha = Fecha(Atributo(comprobante, "Fecha")),
                FechaTimbrado = Fecha(Atributo(timbre, "FechaTimbrado")),
            };
            if (cfdi.Uuid == "")
                return null;
            cfdi.Total = decimal.Parse(cfdi.TotalTexto, NumberStyles.Number, CultureInfo.InvariantCulture);
            // 3.3/4.0: I, E, T, N, P; 3.2: ingreso, egreso, traslado.
            string tipo = Atributo(comprobante, "TipoDeComprobante");
            cfdi.Tipo = tipo.Length > 0 ? tipo.Substring(0, 1).ToUpperInvariant() : "";
            foreach (XmlElement complemento in comprobante.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Complemento"))
                cfdi.Complementos.AddRange(complemento.ChildNodes.OfType<XmlElement>().Select(e => e.LocalName).Where(n => n != "TimbreFiscalDigital"));
            foreach (XmlElement terceros in doc.GetElementsByTagName("ACuentaTerceros", comprobante.NamespaceURI).OfType<XmlElement>())
                cfdi.ACuentaTerceros.Add(Atributo(terceros, "RfcACuentaTerceros").ToUpperInvariant());
            return cfdi;
        }

        /// <summary>
        /// Una retención: 2.0 (RfcE, Nacional/RfcR, NomDenRazSoc*) o 1.0 (RFCEmisor, Nacional/RFCRecep); el total
        /// es el monto total de la operación, la fecha la de expedición.
        /// </summary>
        private static Cfdi LeerRetencion(string archivo, XmlElement retenciones, XmlElement timbre)
        {
            XmlElement emisor = Hijo(retenciones, "Emisor");
            XmlElement receptor = Hijo(Hijo(retenciones, "Receptor"), "Nacional") ?? Hijo(Hijo(retenciones, "Receptor"), "Extranjero");
            Cfdi retencion = new Cfdi
            {
                Ruta = archivo,
                Tipo = "RETENCION",
                Uuid = Atributo(timbre, "UUID").ToUpperInvariant(),
                RfcEmisor = (Atributo(emisor, "RfcE") + Atributo(emisor, "RFCEmisor")).ToUpperInvariant(),
                NombreEmisor = Atributo(emisor, "NomDenRazSocE"),
                RfcReceptor = (Atributo(receptor, "RfcR") + Atributo(receptor, "RFCRecep")).ToUpperInvariant(),
                NombreReceptor = Atributo(receptor, "NomDenRazSocR"),
                TotalTexto = Atributo(Hijo(retenciones, "Totales"), "MontoTotOperacion"),
                Sello = Atributo(retenciones, "Sello"),
                RfcPac = Atributo(timbre, "RfcProvCertif"),
                Fecha = Fecha(Atributo(retenciones, "FechaExp")),
                FechaTimbrado = Fecha(Atributo(timbre, "FechaTimbrado")),
            };
            if (retencion.Uuid == "")
                return null;
            retencion.Total = decimal.Parse(retencion.TotalTexto, NumberStyles.Number, CultureInfo.InvariantCulture);
            foreach (XmlElement complemento in retenciones.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Complemento"))
                retencion.Complementos.AddRange(complemento.ChildNodes.OfType<XmlElement>().Select(e => e.LocalName).Where(n => n != "TimbreFiscalDigital"));
            return retencion;
        }

        private static XmlElement Hijo(XmlElement padre, string nombre)
        {
            return padre?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == nombre);
        }

        /// <summary>El atributo sin importar mayúsculas (3.2 escribe rfc, total, nombre); "" si falta.</summary>
        private static string Atributo(XmlElement elemento, string nombre)
        {
            if (elemento == null)
                return "";
            foreach (XmlAttribute atributo in elemento.Attributes)
            {
                if (string.Equals(atributo.LocalName, nombre, StringComparison.OrdinalIgnoreCase))
                    return atributo.Value.Trim();
            }
            return "";
        }

        public static DateTime Fecha(string texto)
        {
            return DateTime.Parse(texto, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
