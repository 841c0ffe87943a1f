/*
 * Maps perception codes of the payroll complement to their catalogue descriptions through one
 * static dictionary, built once with the class. parse is the only entry point and never throws.
 */
using System.Collections.Generic;

namespace Common.src.Enum
{
    /// <summary>
    /// Perception types of the payroll complement 1.2 (SAT catalogue c_TipoPercepcion): parse gives
    /// the description of a code, for the report columns grouped by type.
    /// </summary>
    public static class TipoPercecipciones
    {
        /// <summary>
        /// Keys are zero-padded three-digit codes. Codes absent here, such as 007, 008 or 040 to
        /// 043, fall through to the text that was given.
        /// </summary>
        private static readonly Dictionary<string, string> Catalogo = new Dictionary<string, string>
        {
            { "001", "Sueldos, Salarios Rayas y Jornales" },
            { "002", "Gratificación Anual (Aguinaldo)" },
            { "003", "Participación de los Trabajadores en las Utilidades PTU" },
            { "004", "Reembolso de Gastos Médicos Dentales y Hospitalarios" },
            { "005", "Fondo de Ahorro" },
            { "006", "Caja de ahorro" },
            { "009", "Contribuciones a Cargo del Trabajador Pagadas por el Patrón" },
            { "010", "Premios por puntualidad" },
            { "011", "Prima de Seguro de vida" },
            { "012", "Seguro de Gastos Médicos Mayores" },
            { "013", "Cuotas Sindicales Pagadas por el Patrón" },
            { "014", "Subsidios por incapacidad" },
            { "015", "Becas para trabajadores y/o hijos" },
            { "019", "Horas extra" },
            { "020", "Prima dominical" },
            { "021", "Prima vacacional" },
            { "022", "Prima por antigüedad" },
            { "023", "Pagos por separación" },
            { "024", "Seguro de retiro" },
            { "025", "Indemnizaciones" },
            { "026", "Reembolso por funeral" },
            { "027", "Cuotas de seguridad social pagadas por el patrón" },
            { "028", "Comisiones" },
            { "029", "Vales de despensa" },
            { "030", "Vales de restaurante" },
            { "031", "Vales de gasolina" },
            { "032", "Vales de ropa" },
            { "033", "Ayuda para renta" },
            { "034", "Ayuda para artículos escolares" },
            { "035", "Ayuda para anteojos" },
            { "036", "Ayuda para transporte" },
            { "037", "Ayuda para gastos de funeral" },
            { "038", "Otros ingresos por salarios" },
            { "039", "Jubilaciones, pensiones o haberes de retiro" },
            { "044", "Jubilaciones, pensiones o haberes de retiro en parcialidades" },
            { "045", "Ingresos en acciones o títulos valor que representan bienes" },
            { "046", "Ingresos asimilados a salarios" },
            { "047", "Alimentación" },
            { "048", "Habitación" },
            { "049", "Premios por asistencia" },
            { "050", "Viáticos" },
        };

        /// <summary>
        /// Description of the code; a code outside the catalogue comes back as it was given.
        /// </summary>
        public static string parse(string clave)
        {
            string descripcion;
            // Only surrounding spaces are removed before the lookup: " 019 " gives "Horas extra",
            // but "19" misses, since there is no padding or number parsing.
            if (clave != null && Catalogo.TryGetValue(clave.Trim(), out descripcion))
            {
                return descripcion;
            }
            // On a miss the argument comes back untouched, so null stays null and unmatched text
            // keeps its spaces. The result alone doesn't show whether the lookup hit.
            return clave;
        }
    }
}
