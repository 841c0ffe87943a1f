// Replacements of the outside servers (stubs/Hosts): the data folder. Every answer is computed from it:
//   CFDI/              the SAT's store of CFDI XMLs (any depth)
//   cancelados.txt     cancelled UUIDs: UUID[;EstatusCancelacion[;EsCancelable]]
//   contribuyentes.txt taxpayers: RFC|Nombre|Regimen|CodigoPostal|CIEC|Estatus|LCO|SNCF|Subcontratacion
//   listanegra.txt     69 / 69-B lists: RFC|RazonSocial|TipoPersona|Lista|Supuesto o situacion|Fecha|Monto
//   telefonos.txt      optional: Numero|Compania|TipoLinea|Ubicacion
//   solicitudes/       written here: e.firma requests and CIEC queries, kept between starts
// The text files are read again on every request; lines starting with # are comments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Hosts
{
    internal class Contribuyente
    {
        public string Rfc, Nombre, Regimen, CodigoPostal, Ciec, Estatus, Sncf, Subcontratacion;
        public bool Lco;

        public bool Activo => string.Equals(Estatus, "ACTIVO", StringComparison.OrdinalIgnoreCase);
    }

    internal class Datos
    {
        private static readonly object Candado = new object();

        public readonly string Carpeta;

        public Datos(string carpeta)
        {
            Carpeta = carpeta;
        }

        public Almacen Almacen => Almacen.Cargar(Path.Combine(Carpeta, "CFDI"), Path.Combine(Carpeta, "cancelados.txt"));

        /// <summary>Los renglones del archivo, ya partidos en sus campos (| o ;); sin archivo, ninguno.</summary>
        public List<string[]> Renglones(string archivo, char separador = '|')
        {
            string ruta = Path.Combine(Carpeta, archivo);
            if (!File.Exists(ruta))
                return new List<string[]>();
            return File.ReadAllLines(ruta)
                .Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#"))
                .Select(l => l.Split(separador).Select(c => c.Trim()).ToArray())
                .ToList();
        }

        public Contribuyente Contribuyente(string rfc)
        {
            foreach (string[] c in Renglones("contribuyentes.txt"))
            {
                if (c.Length >= 9 && string.Equals(c[0], rfc?.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return new Contribuyente
                    {
                        Rfc = c[0].ToUpperInvariant(), Nombre = c[1], Regimen = c[2], CodigoPostal = c[3], Ciec = c[4],
                        Estatus = c[5], Lco = Si(c[6]), Sncf = c[7].ToUpperInvariant(), Subcontratacion = c[8].ToUpperInvariant(),
                    };
                }
            }
            return null;
        }

        public static bool Si(string valor)
        {
            return string.Equals(valor, "SI", StringComparison.OrdinalIgnoreCase) || string.Equals(valor, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Guarda el registro como solicitudes/&lt;tipo&gt;/&lt;id&gt;.json.</summary>
        public void Guardar(string tipo, string id, object registro)
        {
            string carpeta = Path.Combine(Carpeta, "solicitudes", tipo);
            lock (Candado)
            {
                Directory.CreateDirectory(carpeta);
                File.WriteAllText(Path.Combine(carpeta, id + ".json"), JsonConvert.SerializeObject(registro, Formatting.Indented));
            }
        }

        /// <summary>El registro guardado, o null si no hay (o el id no es un GUID).</summary>
        public T Leer<T>(string tipo, string id) where T : class
        {
            if (!Guid.TryParse(id, out Guid guid))
                return null;
            string ruta = Path.Combine(Carpeta, "solicitudes", tipo, guid.ToString() + ".json");
            lock (Candado)
            {
                return File.Exists(ruta) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(ruta)) : null;
            }
        }
    }
}
