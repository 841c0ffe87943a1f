using System.Collections.Generic;

namespace Common.src.Enum
{
    /// <summary>
    /// Deduction types of the payroll complement 1.2 (SAT catalogue c_TipoDeduccion): parse gives
    /// the description of a code, for the report columns grouped by type.
    /// </summary>
    public static class TipoDeduccion
    {
        private static readonly Dictionary<string, string> Catalogo = new Dictionary<string, string>
        {
            { "001", "Seguridad social" },
            { "002", "ISR" },
            { "003", "Aportaciones a retiro, cesantía en edad avanzada y vejez" },
            { "004", "Otros" },
            { "005", "Aportaciones a Fondo de vivienda" },
            { "006", "Descuento por incapacidad" },
            { "007", "Pensión alimenticia" },
            { "008", "Renta" },
            { "009", "Préstamos provenientes del Fondo Nacional de la Vivienda para los Trabajadores" },
            { "010", "Pago por crédito de vivienda" },
            { "011", "Pago de abonos INFONACOT" },
            { "012", "Anticipo de salarios" },
            { "013", "Pagos hechos con exceso al trabajador" },
            { "014", "Errores" },
            { "015", "Pérdidas" },
            { "016", "Averías" },
            { "017", "Adquisición de artículos producidos por la empresa o establecimiento" },
            { "018", "Cuotas para la constitución y fomento de sociedades cooperativas y de cajas de ahorro" },
            { "019", "Cuotas sindicales" },
            { "020", "Ausencia (Ausentismo)" },
            { "021", "Cuotas obrero patronales" },
            { "022", "Impuestos Locales" },
            { "023", "Aportaciones voluntarias" },
        };

        /// <summary>
        /// Description of the code; a code outside the catalogue comes back as it was given.
        /// </summary>
        public static string parse(string clave)
        {
            string descripcion;
            if (clave != null && Catalogo.TryGetValue(clave.Trim(), out descripcion))
            {
                return descripcion;
            }
            return clave;
        }
    }
}
