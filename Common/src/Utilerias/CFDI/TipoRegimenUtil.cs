/*
 * Pairs payroll regime descriptions with two-digit string keys, with one static factory per
 * regime. Each factory returns a new getter-only instance that renders as "key-description". The
 * keys start at "02" rather than "01", run through "13", and "99" marks the catch-all entry.
 */
namespace Common.src.Utilerias.CFDI
{
    public class TipoRegimenUtil
    {
        /// <summary>
        /// The factories below do not follow key order: the entry for "05" comes before "04", and
        /// "11" comes before "10". Position in the file is therefore no guide to the key.
        /// </summary>
        public static string SUELDOS = "Sueldos (Incluye ingresos señalados en la fracción I del artículo 94 de LISR)";
        public static string JUBILADOS = "Jubilados";
        public static string PENSIONADOS = "Pensionados";
        public static string ASIMILADOS_MIEMBROS_SOCIEDADES_COORPERATIVAS_PRODUCCION = "Asimilados Miembros Sociedades Cooperativas Produccion";
        public static string ASIMILADOS_INTEGRANTES_SOCIEDADES_ASOCIACIONES_CIVILES = "Asimilados Integrantes Sociedades Asociaciones Civiles";
        public static string ASIMILADOS_MIEMBROS_CONSEJOS = "Asimilados Miembros consejos";
        public static string ASIMILADOS_COMISIONISTAS = "Asimilados comisionistas";
        public static string ASIMILADOS_HONORARIOS = "Asimilados Honorarios";
        public static string ASIMILADOS_ACCIONES = "Asimilados acciones";
        public static string ASIMILADOS_OTROS = "Asimilados otros";
        public static string JUBILADOS_PENSIONADOS = "Jubilados o Pensionados";
        public static string INDEMNIZACION_SEPARACION = "Indemnización o Separación";
        public static string OTRO_REGIMEN = "Otro Regimen";

        /// <summary>
        /// Fixed at construction, as there are no setters; a null argument stays null and shows as
        /// empty text in ToString.
        /// </summary>
        private string clave;
        private string descripcion;

        /// <summary>
        /// Public, so instances with any key can be created without going through the factories.
        /// </summary>
        public TipoRegimenUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        public static TipoRegimenUtil _SUELDOS()
        {
            return new TipoRegimenUtil("02", SUELDOS);
        }

        /// <summary>
        /// Retirees have three distinct entries: "03" here, "04" for pensioners, and "12" for the
        /// combined retired-or-pensioned case. Code choosing one must use the exact key rather than
        /// partial description text.
        /// </summary>
        public static TipoRegimenUtil _JUBILADOS()
        {
            return new TipoRegimenUtil("03", JUBILADOS);
        }

        public static TipoRegimenUtil _ASIMILADOS_MIEMBROS_SOCIEDADES_COORPERATIVAS_PRODUCCION()
        {
            return new TipoRegimenUtil("05", ASIMILADOS_MIEMBROS_SOCIEDADES_COORPERATIVAS_PRODUCCION);
        }

        public static TipoRegimenUtil _PENSIONADOS()
        {
            return new TipoRegimenUtil("04", PENSIONADOS);
        }

        public static TipoRegimenUtil _ASIMILADOS_INTEGRANTES_SOCIEDADES_ASOCIACIONES_CIVILES()
        {
            return new TipoRegimenUtil("06", ASIMILADOS_INTEGRANTES_SOCIEDADES_ASOCIACIONES_CIVILES);
        }

        public static TipoRegimenUtil _ASIMILADOS_MIEMBROS_CONSEJOS()
        {
            return new TipoRegimenUtil("07", ASIMILADOS_MIEMBROS_CONSEJOS);
        }

        public static TipoRegimenUtil _ASIMILADOS_COMISIONISTAS()
        {
            return new TipoRegimenUtil("08", ASIMILADOS_COMISIONISTAS);
        }

        public static TipoRegimenUtil _ASIMILADOS_HONORARIOS()
        {
            return new TipoRegimenUtil("09", ASIMILADOS_HONORARIOS);
        }

        public static TipoRegimenUtil _ASIMILADOS_OTROS()
        {
            return new TipoRegimenUtil("11", ASIMILADOS_OTROS);
        }

        public static TipoRegimenUtil _ASIMILADOS_ACCIONES()
        {
            return new TipoRegimenUtil("10", ASIMILADOS_ACCIONES);
        }

        public static TipoRegimenUtil _JUBILADOS_PENSIONADOS()
        {
            return new TipoRegimenUtil("12", JUBILADOS_PENSIONADOS);
        }

        public static TipoRegimenUtil _INDEMNIZACION_SEPARACION()
        {
            return new TipoRegimenUtil("13", INDEMNIZACION_SEPARACION);
        }

        public static TipoRegimenUtil _OTRO_REGIMEN()
        {
            // "99" stands outside the "02" to "13" run.
            return new TipoRegimenUtil("99", OTRO_REGIMEN);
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
        /// Example: _ASIMILADOS_HONORARIOS() renders as "09-Asimilados Honorarios".
        /// </summary>
        public override string ToString()
        {
            return this.getClave() + "-" + this.getDescripcion();
        }



    }
}
