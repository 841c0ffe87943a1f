/*
 * Builds key and description objects for five periodicities, keyed "01" (daily) to "05"
 * (bimonthly). The factories create new instances whose values are then read only through the get
 * methods.
 */
namespace Common.src.Utilerias.CFDI
{
    public class PeriodicidadInformacionGlobal
    {
        public static string DIARIO = "Diario";
        public static string SEMANAL = "Semanal";
        public static string QUINCENAL = "Quincenal";
        public static string MENSUAL = "Mensual";
        public static string BIMESTRAL = "Bimestral";
        /// <summary>
        /// Assigned only in the constructor and exposed without setters, so a built instance cannot
        /// change.
        /// </summary>
        private string clave;
        private string descripcion;

        public PeriodicidadInformacionGlobal(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        /// <summary>
        /// A new object is returned on each call; compare results by getClave(), since Equals is
        /// not overridden.
        /// </summary>
        public static PeriodicidadInformacionGlobal _DIARIO()
        {
            return new PeriodicidadInformacionGlobal("01", DIARIO);
        }

        public static PeriodicidadInformacionGlobal _SEMANAL()
        {
            return new PeriodicidadInformacionGlobal("02", SEMANAL);
        }

        public static PeriodicidadInformacionGlobal _QUINCENAL()
        {
            return new PeriodicidadInformacionGlobal("03", QUINCENAL);
        }

        public static PeriodicidadInformacionGlobal _MENSUAL()
        {
            return new PeriodicidadInformacionGlobal("04", MENSUAL);
        }

        public static PeriodicidadInformacionGlobal _BIMESTRAL()
        {
            return new PeriodicidadInformacionGlobal("05", BIMESTRAL);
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
        /// For example, _MENSUAL() yields "04-Mensual".
        /// </summary>
        public override string ToString()
        {
            return getClave() + "-" + getDescripcion();
        }
    }
}
