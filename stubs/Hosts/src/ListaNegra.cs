// Replacements of the outside servers (stubs/Hosts): the SAT black lists 69 / 69-B (BLACKLIST_URL,
// GET /csblacklist/[v2/]publicados/<RFC>). An RFC in listanegra.txt answers 200 with its incidences (69:
// credits, or NO_LOCALIZADOS; 69-B: non-existent operations); any other RFC answers 422 noEncontrado.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hosts
{
    internal class ListaNegra
    {
        private readonly Datos _datos;

        public ListaNegra(Datos datos)
        {
            _datos = datos;
        }

        public Respuesta Atender(Peticion peticion)
        {
            string rfc = peticion.Ruta.Substring(peticion.Ruta.LastIndexOf('/') + 1).Trim().ToUpperInvariant();
            if (peticion.Metodo != "GET" || !peticion.Ruta.Contains("/publicados/"))
                return Respuesta.Json(404, new { mensaje = "No existe " + peticion.Ruta });
            // RFC|RazonSocial|TipoPersona|Lista|Supuesto o situacion|Fecha|Monto
            List<string[]> renglones = _datos.Renglones("listanegra.txt").Where(r => r.Length >= 7 && r[0].ToUpperInvariant() == rfc).ToList();
            if (renglones.Count == 0)
                return Respuesta.Json(422, new { noEncontrado = "El RFC no se encuentra en la lista" });

            var creditos = new List<object>();
            var localizacion = new List<object>();
            var operaciones = new List<object>();
            int numero = 0;
            foreach (string[] r in renglones)
            {
                numero++;
                string supuesto = r[4].ToUpperInvariant(), fecha = Fecha(r[5]);
                bool eliminado = supuesto == "ELIMINADO";
                if (r[3] == "69-B")
                {
                    operaciones.Add(new
                    {
                        situacion = supuesto, numeroOficioPresuncion = (string)null, fechaOficioPresuncion = fecha, fechaPublicadoSatPresunto = fecha,
                        fechaPublicadoDofPresunto = (string)null, fechaActualizacionPresuntos = fecha, eliminadoDeListado = false,
                    });
                }
                else if (supuesto == "NO_LOCALIZADOS")
                {
                    localizacion.Add(new
                    {
                        supuesto, fechaNoLocalizacion = fecha, fechaEliminadoNoLocalizacion = (string)null, fechaActualizacion = fecha,
                        motivo = "No localizado en su domicilio fiscal", eliminadoDeListado = false,
                    });
                }
                else
                {
                    creditos.Add(new
                    {
                        idCredito = numero, supuesto, fechaPrimeraPublicacion = fecha, monto = r[6] == "" ? "0.00" : r[6],
                        fechaRegistroMonto = fecha, fechaActualizacion = fecha, eliminadoDeListado = eliminado,
                    });
                }
            }
            string[] primero = renglones[0];
            string actualizacion = renglones.Select(r => Fecha(r[5])).Where(f => f != null).OrderBy(f => f).LastOrDefault();
            return Respuesta.Json(200, new
            {
                CONTRIBUYENTE = new
                {
                    idContribuyente = rfc,
                    rfc,
                    razonSocial = primero[1],
                    tipoPersona = primero[2].ToUpperInvariant(),
                    fechaActualizacion = actualizacion == null ? null : actualizacion + "T00:00:00",
                    incidencias = new { creditos, localizacion, operacionInexistente = operaciones },
                },
            });
        }

        /// <summary>yyyy-MM-dd, o null (el programa pasa cada fecha por Convert.ToDateTime: nunca "").</summary>
        private static string Fecha(string texto)
        {
            return DateTime.TryParse(texto, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime fecha)
                ? fecha.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) : null;
        }
    }
}
