/*
 * Pairs workday-type descriptions with two-digit string keys, with one static factory per type.
 * Each call builds a new getter-only instance, and ToString renders it as "key-description". Keys
 * run "01" to "08" in file order, with "99" for the catch-all.
 */
namespace Common.src.Utilerias.CFDI
{
    public class TipoJornadaUtil
    {
        public static string DIURNA = "Diurna";
        public static string NOCTURNA = "Nocturna";
        public static string MIXTA = "Mixta";
        public static string POR_HORA = "Por hora";
        public static string REDUCIDA = "Reducida";
        public static string CONTINUADA = "Continuada";
        public static string PARTIDA = "Partida";
        public static string POR_TURNOS = "Por turnos";
        public static string OTRA_JORNADA = "Otra Jornada";

        /// <summary>
        /// Set once in the constructor and never changed, since the class offers only getters.
        /// </summary>
        private string clave;
        private string descripcion;

        public TipoJornadaUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        public static TipoJornadaUtil _DIURNA()
        {
            return new TipoJornadaUtil("01", DIURNA);
        }

        public static TipoJornadaUtil _NOCTURNA()
        {
            return new TipoJornadaUtil("02", NOCTURNA);
        }

        public static TipoJornadaUtil _MIXTA()
        {
            return new TipoJornadaUtil("03", MIXTA);
        }

        public static TipoJornadaUtil _POR_HORA()
        {
            return new TipoJornadaUtil("04", POR_HORA);
        }

        public static TipoJornadaUtil _REDUCIDA()
        {
            return new TipoJornadaUtil("05", REDUCIDA);
        }

        public static TipoJornadaUtil _CONTINUADA()
        {
            return new TipoJornadaUtil("06", CONTINUADA);
        }

        public static TipoJornadaUtil _PARTIDA()
        {
            return new TipoJornadaUtil("07", PARTIDA);
        }

        public static TipoJornadaUtil _POR_TURNOS()
        {
            return new TipoJornadaUtil("08", POR_TURNOS);
        }

        /// <summary>
        /// "99" sits apart from the "01" to "08" run, so code that counts up through the keys will
        /// skip it.
        /// </summary>
        public static TipoJornadaUtil _OTRA_JORNADA()
        {
            return new TipoJornadaUtil("99", OTRA_JORNADA);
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
        /// Example: _POR_TURNOS() renders as "08-Por turnos".
        /// </summary>
        public override string ToString()
        {
            return this.getClave() + "-" + this.getDescripcion();
        }



    }
}
