/*
 * Pairs the two payroll-type descriptions with one-letter keys, "O" and "E", through static
 * factories that build a new getter-only instance per call.
 */
namespace Common.src.Utilerias.CFDI
{
    public class TipoNominaUtil
    {

        public static string NOMINA_ORDINARIA = "Nómina ordinaria";
        public static string NOMINA_EXTRAORDINARIA = "Nómina extraordinaria";

        private string clave;
        private string descripcion;

        public TipoNominaUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        public static TipoNominaUtil _NOMINA_ORDINARIA()
        {
            return new TipoNominaUtil("O", NOMINA_ORDINARIA);
        }

        public static TipoNominaUtil _NOMINA_EXTRAORDINARIA()
        {
            return new TipoNominaUtil("E", NOMINA_EXTRAORDINARIA);
        }


        public string getDescripcion()
        {
            return descripcion;
        }

        public string getClave()
        {
            return clave;
        }

        /// <summary>
        /// Example: _NOMINA_EXTRAORDINARIA() renders as "E-Nómina extraordinaria". Default C#
        /// string equality is case-sensitive, so "o" does not match the key "O".
        /// </summary>
        public override string ToString()
        {
            return this.getClave() + "-" + this.getDescripcion();
        }



    }
}
