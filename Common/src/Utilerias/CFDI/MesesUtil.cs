/*
 * Pairs month names with two-digit keys: "01" to "12" for single months and "13" to "18" for
 * two-month periods. The factories build new immutable instances, and their values are read
 * through the get methods. The static convertMesToNumero maps a three-letter Spanish month
 * abbreviation to its key. It works independently of the instances and only ever yields the
 * single-month keys or a fallback.
 */
namespace Common.src.Utilerias.CFDI
{
    public class MesesUtil
    {
        /// <summary>
        /// The factories read these names when they are called. Because the fields are not
        /// readonly, reassigning one changes the descriptions of later results.
        /// </summary>
        public static string ENERO = "Enero";
        public static string FEBRERO = "Febrero";
        public static string MARZO = "Marzo";
        public static string ABRIL = "Abril";
        public static string MAYO = "Mayo";
        public static string JUNIO = "Junio";
        public static string JULIO = "Julio";
        public static string AGOSTO = "Agosto";
        public static string SEPTIEMBRE = "Septiembre";
        public static string OCTUBRE = "Octubre";
        public static string NOVIEMBRE = "Noviembre";
        public static string DICIEMBRE = "Diciembre";
        public static string ENERO_FEBRERO = "Enero-Febrero";
        public static string MARZO_ABRIL = "Marzo-Abril";
        public static string MAYO_JUNIO = "Mayo-Junio";
        public static string JULIO_AGOSTO = "Julio-Agosto";
        public static string SEPTIEMBRE_OCTUBRE = "Septiembre_Octubre";
        public static string NOVIEMBRE_DICIEMBRE = "Noviembre-Diciembre";
        /// <summary>
        /// Assigned only in the constructor and exposed without setters, so an instance's key and
        /// description cannot change after it is built.
        /// </summary>
        private string clave;
        private string descripcion;

        public MesesUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        public static MesesUtil _ENERO()
        {
            return new MesesUtil("01", ENERO);
        }

        public static MesesUtil _FEBRERO()
        {
            return new MesesUtil("02", FEBRERO);
        }

        public static MesesUtil _MARZO()
        {
            return new MesesUtil("03", MARZO);
        }

        public static MesesUtil _ABRIL()
        {
            return new MesesUtil("04", ABRIL);
        }

        public static MesesUtil _MAYO()
        {
            return new MesesUtil("05", MAYO);
        }

        public static MesesUtil _JUNIO()
        {
            return new MesesUtil("06", JUNIO);
        }

        public static MesesUtil _JULIO()
        {
            return new MesesUtil("07", JULIO);
        }

        public static MesesUtil _AGOSTO()
        {
            return new MesesUtil("08", AGOSTO);
        }

        public static MesesUtil _SEPTIEMBRE()
        {
            return new MesesUtil("09", SEPTIEMBRE);
        }

        public static MesesUtil _OCTUBRE()
        {
            return new MesesUtil("10", OCTUBRE);
        }

        public static MesesUtil _NOVIEMBRE()
        {
            return new MesesUtil("11", NOVIEMBRE);
        }

        public static MesesUtil _DICIEMBRE()
        {
            return new MesesUtil("12", DICIEMBRE);
        }

        /// <summary>
        /// Two-month periods continue the numbering after December: "13" is January–February,
        /// rising by one per pair up to "18".
        /// </summary>
        public static MesesUtil _ENERO_FEBRERO()
        {
            return new MesesUtil("13", ENERO_FEBRERO);
        }

        public static MesesUtil _MARZO_ABRIL()
        {
            return new MesesUtil("14", MARZO_ABRIL);
        }

        public static MesesUtil _MAYO_JUNIO()
        {
            return new MesesUtil("15", MAYO_JUNIO);
        }

        public static MesesUtil _JULIO_AGOSTO()
        {
            return new MesesUtil("16", JULIO_AGOSTO);
        }

        public static MesesUtil _SEPTIEMBRE_OCTUBRE()
        {
            return new MesesUtil("17", SEPTIEMBRE_OCTUBRE);
        }

        public static MesesUtil _NOVIEMBRE_DICIEMBRE()
        {
            return new MesesUtil("18", NOVIEMBRE_DICIEMBRE);
        }

        /// <summary>
        /// Returns the description exactly as passed to the constructor, including null.
        /// </summary>
        public string getDescripcion()
        {
            return descripcion;
        }

        public string getClave()
        {
            return clave;
        }

        /// <summary>
        /// For example, _DICIEMBRE() gives "12-Diciembre".
        /// </summary>
        public override string ToString()
        {
            return getClave() + "-" + getDescripcion();
        }

        /// <summary>
        /// Upper-cases the input so matching ignores case, then looks it up among twelve
        /// abbreviations. A null argument throws NullReferenceException at the ToUpper call.
        /// </summary>
        public static string convertMesToNumero(string mes)
        {
            string clave = "Todos";
            switch (mes.ToUpper())
            {
                // "ene" becomes "ENE" and returns "01". Only keys 01–12 come out of this method,
                // never the two-month keys 13–18.
                case "ENE":
                    clave = "01";
                    break;

                case "FEB":
                    clave = "02";
                    break;

                case "MAR":
                    clave = "03";
                    break;

                case "ABR":
                    clave = "04";
                    break;

                case "MAY":
                    clave = "05";
                    break;

                case "JUN":
                    clave = "06";
                    break;

                case "JUL":
                    clave = "07";
                    break;

                case "AGO":
                    clave = "08";
                    break;

                case "SEP":
                    clave = "09";
                    break;

                case "OCT":
                    clave = "10";
                    break;

                case "NOV":
                    clave = "11";
                    break;

                case "DIC":
                    clave = "12";
                    break;
            }
            return clave;
        }
    }
}
