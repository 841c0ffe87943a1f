/*
 * Builds key and description objects for the three export options, keyed "01" to "03". Each
 * factory creates a new instance and reads its static description when it is called.
 */
namespace Common.src.Utilerias.CFDI
{
    public class ExportacionUtil
    {
        public static string NO_APLICA = "No aplica";
        public static string DEFINITIVA = "Definitiva";
        public static string TEMPORAL = "Temporal";
        private string _clave = "";
        private string _descripcion = "";

        public ExportacionUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// A new object is returned on each call, so callers can change its properties without
        /// affecting other results.
        /// </summary>
        public static ExportacionUtil _NO_APLICA()
        {
            return new ExportacionUtil("01", NO_APLICA);
        }

        public static ExportacionUtil _DEFINITIVA()
        {
            return new ExportacionUtil("02", DEFINITIVA);
        }

        public static ExportacionUtil _TEMPORAL()
        {
            return new ExportacionUtil("03", TEMPORAL);
        }

        /// <summary>
        /// _DEFINITIVA() prints as "02-Definitiva".
        /// </summary>
        public override string ToString()
        {
            return this.Clave + "-" + Descripcion;
        }

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public string Clave
        {
            get { return _clave; }
            set { _clave = value; }
        }
    }
}
