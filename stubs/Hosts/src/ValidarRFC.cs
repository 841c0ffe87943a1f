// Replacements of the outside servers (stubs/Hosts): the RFC checks against contribuyentes.txt.
// VALIDARRFC_URL, GET /validarfc/v1.3/<RFC> (or /validarfc/v2/<RFC>): status in the register, LCO and payroll
// data; an unknown RFC answers 200 "RFC no registrado" with estatus and lco false.
// VALIDARRFC_REGIMEN_URL, GET /validarfc/v2?rfc=&nombre=&domicilio_fiscal=: RFC, name (without regard to case
// or accents) and postal code compared: V01 match, E01 unknown RFC, E02 name, E03 postal code, all with 200.
using System.Globalization;
using System.Linq;
using System.Text;

namespace Hosts
{
    internal class ValidarRFC
    {
        private readonly Datos _datos;

        public ValidarRFC(Datos datos)
        {
            _datos = datos;
        }

        public Respuesta AtenderEstatus(Peticion peticion)
        {
            if (peticion.Metodo != "GET" || !peticion.Ruta.StartsWith("/validarfc/"))
                return Respuesta.Json(404, new { mensaje = "No existe " + peticion.Ruta });
            string rfc = peticion.Ruta.Substring(peticion.Ruta.LastIndexOf('/') + 1).Trim().ToUpperInvariant();
            Contribuyente c = _datos.Contribuyente(rfc);
            if (c == null)
                return Respuesta.Json(200, new { rfc, mensaje = "RFC no registrado", estatus = false, lco = false });
            return Respuesta.Json(200, new
            {
                rfc,
                mensaje = "RFC " + c.Estatus.ToLowerInvariant(),
                estatus = c.Activo,
                lco = c.Lco,
                nomina = new { SNCF = c.Sncf, subContratacion = c.Subcontratacion },
            });
        }

        public Respuesta AtenderRegimen(Peticion peticion)
        {
            if (peticion.Metodo != "GET" || peticion.Ruta.TrimEnd('/') != "/validarfc/v2")
                return Respuesta.Json(404, new { mensaje = "No existe " + peticion.Ruta });
            Contribuyente c = _datos.Contribuyente(peticion.Consulta["rfc"]);
            if (c == null)
                return Respuesta.Json(200, new { codigo = "E01", descripcion = "El RFC no está registrado en el padrón" });
            if (Normal(c.Nombre) != Normal(peticion.Consulta["nombre"]))
                return Respuesta.Json(200, new { codigo = "E02", descripcion = "El nombre no corresponde al RFC" });
            if (c.CodigoPostal != (peticion.Consulta["domicilio_fiscal"] ?? "").Trim())
                return Respuesta.Json(200, new { codigo = "E03", descripcion = "El código postal no corresponde al RFC" });
            return Respuesta.Json(200, new { codigo = "V01", descripcion = "RFC, nombre y código postal coinciden" });
        }

        /// <summary>Mayúsculas, sin acentos y con un solo espacio entre palabras.</summary>
        private static string Normal(string texto)
        {
            string sinAcentos = new string((texto ?? "").Normalize(NormalizationForm.FormD)
                .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray());
            return string.Join(" ", sinAcentos.ToUpperInvariant().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
