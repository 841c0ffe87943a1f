// Replacements of the outside servers (stubs/Hosts): the phone number check (TELEFONO_URL,
// POST /api/validate?number=&country_code=MX). A number is valid when its digits are a 10-digit Mexican number
// (optionally with the 52 prefix); company, line type and place come from telefonos.txt when listed there.
using System.Linq;

namespace Hosts
{
    internal class Telefono
    {
        private readonly Datos _datos;

        public Telefono(Datos datos)
        {
            _datos = datos;
        }

        public Respuesta Atender(Peticion peticion)
        {
            if (peticion.Ruta != "/api/validate")
                return Respuesta.Json(404, new { success = false, error = new { code = "404", info = "El recurso no existe" } });
            string numero = peticion.Consulta["number"] ?? "";
            if (numero.Trim() == "")
                return Respuesta.Json(200, new { success = false, error = new { code = "210", info = "No se indicó el número telefónico" } });
            string digitos = new string(numero.Where(char.IsDigit).ToArray());
            if (digitos.Length == 12 && digitos.StartsWith("52"))
                digitos = digitos.Substring(2);
            bool mexicano = (peticion.Consulta["country_code"] ?? "MX").ToUpperInvariant() == "MX";
            if (!mexicano || digitos.Length != 10)
                return Respuesta.Json(200, new { valid = false, number = numero, local_format = "", international_format = "", country_prefix = "", country_code = "", country_name = "", location = "", carrier = "", line_type = "", success = true });

            // Numero|Compania|TipoLinea|Ubicacion
            string[] datos = _datos.Renglones("telefonos.txt")
                .FirstOrDefault(r => new string(r[0].Where(char.IsDigit).ToArray()).EndsWith(digitos));
            return Respuesta.Json(200, new
            {
                valid = true,
                number = "52" + digitos,
                local_format = digitos,
                international_format = "+52" + digitos,
                country_prefix = "+52",
                country_code = "MX",
                country_name = "Mexico",
                location = datos != null && datos.Length > 3 ? datos[3] : "",
                carrier = datos != null && datos.Length > 1 ? datos[1] : "",
                line_type = datos != null && datos.Length > 2 ? datos[2] : "",
                success = true,
            });
        }
    }
}
