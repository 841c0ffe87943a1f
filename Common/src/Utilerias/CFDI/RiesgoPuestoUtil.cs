/*
 * Pairs job-risk class descriptions with single-character keys "1" to "6", with one static factory
 * per class. Values are exposed through getter methods and a "key-description" ToString, and they
 * are fixed at construction because the class has no setters.
 */
namespace Common.src.Utilerias.CFDI
{
    public class RiesgoPuestoUtil
    {

        public static string CLASE_I  = "Clase I";
        public static string CLASE_II = "Clase II";
        public static string CLASE_III = "Clase III";
        public static string CLASE_IV = "Clase IV";
        public static string CLASE_V = "Clase  V";
        public static string NO_APLICA = "No aplica";

        private string clave;
        private string descripcion;

        public RiesgoPuestoUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        public static RiesgoPuestoUtil _CLASE_I()
        {
            return new RiesgoPuestoUtil("1", CLASE_I);
        }

        public static RiesgoPuestoUtil _CLASE_II()
        {
            return new RiesgoPuestoUtil("2", CLASE_II);
        }

        public static RiesgoPuestoUtil _CLASE_III()
        {
            return new RiesgoPuestoUtil("3", CLASE_III);
        }

        public static RiesgoPuestoUtil _CLASE_IV()
        {
            return new RiesgoPuestoUtil("4", CLASE_IV);
        }

        public static RiesgoPuestoUtil _CLASE_V()
        {
            return new RiesgoPuestoUtil("5", CLASE_V);
        }

        /// <summary>
        /// The "not applicable" entry takes key "6", the next value after the five classes, so a
        /// key check of "1" to "5" alone will not recognise it.
        /// </summary>
        public static RiesgoPuestoUtil _NO_APLICA()
        {
            return new RiesgoPuestoUtil("6", NO_APLICA);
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
        /// Example: _CLASE_III() renders as "3-Clase III".
        /// </summary>
        public override string ToString()
        {
            return this.getClave() + "-" + this.getDescripcion();
        }

     
    }
}
