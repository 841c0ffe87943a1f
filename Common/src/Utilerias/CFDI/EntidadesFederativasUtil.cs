/*
 * Pairs each of the 32 federal entity names with a two-digit text key, from "01" to "32". Each
 * static factory method builds a new instance from its fixed key and reads the matching static
 * description string at the moment it is called. Callers get a key and description object that
 * they can read through the properties or print with ToString. Nothing is cached or registered, so
 * every call returns an independent object.
 */
namespace Common.src.Utilerias.CFDI
{
    public class EntidadesFederativasUtil
    {
        /// <summary>
        /// The factories read these description strings at call time, and the fields are not
        /// readonly. Assigning a new value to JALISCO changes the Descripcion of later _JALISCO()
        /// results but not of instances already built.
        /// </summary>
        public static string AGUASLCALIENTES = "Aguascalientes";
        public static string BAJA_CALIFORNIA = "Baja California";
        public static string BAJA_CALIFORNIA_SUR = "Baja California Sur";
        public static string CAMPECHE = "Campeche";
        public static string COAHUILA_DE_ZARAGOZA = "Coahuila de Zaragoza";
        public static string COLIMA = "Colima";
        public static string CHIAPAS = "Chiapas";
        public static string CHIHUAHUA = "Chihuahua";
        public static string CIUDAD_DE_MEXICO = "Ciudad de México";
        public static string DURANGO = "Durango";
        public static string GUANAJUATO = "Guanajuato";
        public static string GUERRERO = "Guerrero";
        public static string HIDALGO = "Hidalgo";
        public static string JALISCO = "Jalisco";
        public static string MEXICO = "México";
        public static string MICHOACAN_DE_OCAMPO = "Michoacán de Ocampo";
        public static string MORELOS = "Morelos";
        public static string NAYARIT = "Nayarit";
        public static string NUEVO_LEON = "Nuevo León";
        public static string OAXACA = "Oaxaca";
        public static string PUEBLA = "Puebla";
        public static string QUERETARO = "Querétaro";
        public static string QUINTANA_ROO = "Quintana Roo";
        public static string SAN_LUIS_POTOSI = "San Luis Potosí";
        public static string SINALOA = "Sinaloa";
        public static string SONORA = "Sonora";
        public static string TABASCO = "Tabasco";
        public static string TAMAULIPAS = "Tamaulipas";
        public static string TLAXCALA = "Tlaxcala";
        public static string VERACRUZ_DE_IGNACIO_DE_LA_LLAVE = "Veracruz de Ignacio de la LLave";
        public static string YUCATAN = "Yucatán";
        public static string ZACATECAS = "Zacatecas";
        /// <summary>
        /// Holds the key text given to the constructor, for example "01". The "" start value is
        /// always overwritten by the constructor, so it stays empty only if an empty string is
        /// passed in.
        /// </summary>
        private string _clave = "";
        private string _descripcion = "";

        /// <summary>
        /// Stores both arguments as they are, with no check, so a null, empty or out-of-range key
        /// is accepted and later shows up in ToString.
        /// </summary>
        public EntidadesFederativasUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// Every factory allocates a new object. The class does not override Equals, so two
        /// _AGUASLCALIENTES() results are unequal by reference and should be compared by Clave.
        /// </summary>
        public static EntidadesFederativasUtil _AGUASLCALIENTES()
        {
            return new EntidadesFederativasUtil("01", AGUASLCALIENTES);
        }

        public static EntidadesFederativasUtil _BAJA_CALIFORNIA()
        {
            return new EntidadesFederativasUtil("02", BAJA_CALIFORNIA);
        }

        public static EntidadesFederativasUtil _BAJA_CALIFORNIA_SUR()
        {
            return new EntidadesFederativasUtil("03", BAJA_CALIFORNIA_SUR);
        }

        public static EntidadesFederativasUtil _CAMPECHE()
        {
            return new EntidadesFederativasUtil("04", CAMPECHE);
        }

        public static EntidadesFederativasUtil _COAHUILA_DE_ZARAGOZA()
        {
            return new EntidadesFederativasUtil("05", COAHUILA_DE_ZARAGOZA);
        }

        public static EntidadesFederativasUtil _COLIMA()
        {
            return new EntidadesFederativasUtil("06", COLIMA);
        }

        /// <summary>
        /// Keys are fixed per factory and do not follow alphabetical order of the names: Colima is
        /// "06" and Chiapas is "07". Sorting by Descripcion therefore does not give key order.
        /// </summary>
        public static EntidadesFederativasUtil _CHIAPAS()
        {
            return new EntidadesFederativasUtil("07", CHIAPAS);
        }

        public static EntidadesFederativasUtil _CHIHUAHUA()
        {
            return new EntidadesFederativasUtil("08", CHIHUAHUA);
        }

        public static EntidadesFederativasUtil _CIUDAD_DE_MEXICO()
        {
            return new EntidadesFederativasUtil("09", CIUDAD_DE_MEXICO);
        }

        public static EntidadesFederativasUtil _DURANGO()
        {
            return new EntidadesFederativasUtil("10", DURANGO);
        }

        public static EntidadesFederativasUtil _GUANAJUATO()
        {
            return new EntidadesFederativasUtil("11", GUANAJUATO);
        }

        public static EntidadesFederativasUtil _GUERRERO()
        {
            return new EntidadesFederativasUtil("12", GUERRERO);
        }

        public static EntidadesFederativasUtil _HIDALGO()
        {
            return new EntidadesFederativasUtil("13", HIDALGO);
        }

        public static EntidadesFederativasUtil _JALISCO()
        {
            return new EntidadesFederativasUtil("14", JALISCO);
        }

        /// <summary>
        /// "Ciudad de México" (key "09") also contains "México", so a substring test on Descripcion
        /// matches both this entry and _CIUDAD_DE_MEXICO.
        /// </summary>
        public static EntidadesFederativasUtil _MEXICO()
        {
            return new EntidadesFederativasUtil("15", MEXICO);
        }

        public static EntidadesFederativasUtil _MICHOACAN_DE_OCAMPO()
        {
            return new EntidadesFederativasUtil("16", MICHOACAN_DE_OCAMPO);
        }

        public static EntidadesFederativasUtil _MORELOS()
        {
            return new EntidadesFederativasUtil("17", MORELOS);
        }

        public static EntidadesFederativasUtil _NAYARIT()
        {
            return new EntidadesFederativasUtil("18", NAYARIT);
        }

        public static EntidadesFederativasUtil _NUEVO_LEON()
        {
            return new EntidadesFederativasUtil("19", NUEVO_LEON);
        }

        public static EntidadesFederativasUtil _OAXACA()
        {
            return new EntidadesFederativasUtil("20", OAXACA);
        }

        public static EntidadesFederativasUtil _PUEBLA()
        {
            return new EntidadesFederativasUtil("21", PUEBLA);
        }

        public static EntidadesFederativasUtil _QUERETARO()
        {
            return new EntidadesFederativasUtil("22", QUERETARO);
        }

        public static EntidadesFederativasUtil _QUINTANA_ROO()
        {
            return new EntidadesFederativasUtil("23", QUINTANA_ROO);
        }

        public static EntidadesFederativasUtil _SAN_LUIS_POTOSI()
        {
            return new EntidadesFederativasUtil("24", SAN_LUIS_POTOSI);
        }

        public static EntidadesFederativasUtil _SINALOA()
        {
            return new EntidadesFederativasUtil("25", SINALOA);
        }

        public static EntidadesFederativasUtil _SONORA()
        {
            return new EntidadesFederativasUtil("26", SONORA);
        }

        public static EntidadesFederativasUtil _TABASCO()
        {
            return new EntidadesFederativasUtil("27", TABASCO);
        }

        public static EntidadesFederativasUtil _TAMAULIPAS()
        {
            return new EntidadesFederativasUtil("28", TAMAULIPAS);
        }

        public static EntidadesFederativasUtil _TLAXCALA()
        {
            return new EntidadesFederativasUtil("29", TLAXCALA);
        }

        public static EntidadesFederativasUtil _VERACRUZ_DE_IGNACIO_DE_LA_LLAVE()
        {
            return new EntidadesFederativasUtil("30", VERACRUZ_DE_IGNACIO_DE_LA_LLAVE);
        }

        public static EntidadesFederativasUtil _YUCATAN()
        {
            return new EntidadesFederativasUtil("31", YUCATAN);
        }

        /// <summary>
        /// "32" is the highest key, and the factories cover 01 through 32 with no gaps.
        /// </summary>
        public static EntidadesFederativasUtil _ZACATECAS()
        {
            return new EntidadesFederativasUtil("32", ZACATECAS);
        }

        /// <summary>
        /// Joins the key and the description with a hyphen, for example _JALISCO() gives
        /// "14-Jalisco". C# concatenation treats null as empty, so a null key gives "-Jalisco".
        /// </summary>
        public override string ToString()
        {
            return this.Clave + "-" + Descripcion;
        }

        /// <summary>
        /// Because each factory returns a fresh object, setting this property changes only that one
        /// instance.
        /// </summary>
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        /// <summary>
        /// ToString reads through this property, so a key assigned here appears in the printed
        /// form.
        /// </summary>
        public string Clave
        {
            get { return _clave; }
            set { _clave = value; }
        }
    }
}
