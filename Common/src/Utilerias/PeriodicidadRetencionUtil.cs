/*
 * Pairs a clave with a description for each known periodicity and exposes them through factories.
 * Values are read through getClave and getDescripcion and cannot change after construction,
 * because no setters exist.
 */
namespace Common.src.Utilerias
{
    public class PeriodicidadRetencionUtil
    {
        private string clave = "";
        private string descripcion = "";

        public PeriodicidadRetencionUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        /// <summary>
        /// Public, static and not readonly, so reassigning one changes the description returned by
        /// instances created afterwards.
        /// </summary>
        public static string DIARIO = "Diario";
        public static string SEMANAL = "Semanal";
        public static string QUINCENAL = "Quincenal";
        public static string MENSUAL = "Mensual";
        public static string OTRO = "Otro";

        /// <summary>
        /// Claves do not follow declaration order: _SEMANAL gives "01", _MENSUAL "02", _DIARIO
        /// "03", _QUINCENAL "04" and _OTRO "05".
        /// </summary>
        public static PeriodicidadRetencionUtil _DIARIO()
        {
            return new PeriodicidadRetencionUtil("03", DIARIO);
        }

        public static PeriodicidadRetencionUtil _SEMANAL()
        {
            return new PeriodicidadRetencionUtil("01", SEMANAL);
        }

        public static PeriodicidadRetencionUtil _QUINCENAL()
        {
            return new PeriodicidadRetencionUtil("04", QUINCENAL);
        }

        public static PeriodicidadRetencionUtil _MENSUAL()
        {
            return new PeriodicidadRetencionUtil("02", MENSUAL);
        }

        public static PeriodicidadRetencionUtil _OTRO()
        {
            return new PeriodicidadRetencionUtil("05", OTRO);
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
        /// For example, _SEMANAL() prints "01 - Semanal".
        /// </summary>
        public override string ToString()
        {
            return getClave() + " - " + getDescripcion();
        }
    }
}
