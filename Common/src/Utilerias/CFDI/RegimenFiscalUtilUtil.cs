/*
 * Pairs each fiscal regime description with a three-digit string key, from "601" to "630", so
 * callers can build key/description objects, read or edit both through properties, and render them
 * as "key-description" text. The public static strings hold only the descriptions. Each static
 * factory creates a fresh instance from a hard-coded key and the matching string, which it reads
 * at the moment of the call. No instance is cached or shared, and nothing here maps a key back to
 * its description, so any lookup by key is left to the caller.
 */
namespace Common.src.Utilerias.CFDI
{
    /// <summary>
    /// Instances carry no validation: the constructor and both setters accept any string, including
    /// null or a key that no factory produces.
    /// </summary>
    public class RegimenFiscalUtilUtil
    {
        /// <summary>
        /// These description fields are static but not readonly, and the factories read them when
        /// called. Assigning a new value here therefore changes the text of every instance created
        /// afterwards, but not of instances that already exist.
        /// </summary>
        public static string GENERAL_LEY_PERSONAS_MORALES = "General de Ley Personas Morales";
        public static string PERSONAS_MORALES_FINES_NO_LUCRATIVOS = "Personas Morales con Fines no Lucrativos";
        public static string SUELDOS_SALARIOS_INGRESOS_ASIMILADOS = "Sueldos y Salarios e Ingresos Asimilados a Salarios";
        public static string ARRENDAMIENTO = "Arrendamiento";
        public static string DEMAS_INGRESOS = "Demás ingresos";
        public static string CONSOLIDACION = "Consolidación";
        public static string RESIDENTES_EXTRANJERO = "Residentes en el Extranjero sin Establecimiento Permanente en México";
        public static string INGRESOS_DIVIDENDOS = "Ingresos por Dividendos (socios y accionistas)";
        public static string PERSONAS_FISICAS = "Personas Físicas con Actividades Empresariales y Profesionales";
        public static string INGRESOS_INTERESES = "Ingresos por intereses";
        public static string SIN_OBLIGACIONES_FISCALES = "Sin obligaciones fiscales";
        public static string SOCIEDADES_COOPERATIVAS_PRODUCCION = "Sociedades Cooperativas de Producción que optan por diferir sus ingresos";
        public static string INCORPORACION_FISCAL = "Incorporación Fiscal";
        public static string ACTIVIDADES_AGRICOLAS = "Actividades Agrícolas, Ganaderas, Silvícolas y Pesqueras";
        public static string OPCIONAL_GRUPOS_SOCIEDADES = "Opcional para Grupos de Sociedades";
        public static string COORDINADOS = "Coordinados";
        public static string HIDROCARBUROS = "Hidrocarburos";
        public static string REGIMEN_ENAJENACION_ADQUISICION_BIENES = "Régimen de Enajenación o Adquisición de Bienes";
        public static string REGIMEN_FISCALES_PREFERENTES = "De los Regímenes Fiscales Preferentes y de las Empresas Multinacionales";
        public static string ENAJENACION_ACCIONES = "Enajenación de acciones en bolsa de valores";
        public static string REGIMEN_INGRESOS = "Régimen de los ingresos por obtención de premios";
        public static string REGIMEN_SIMPLIFICADO_DE_CONFIANZA = "Régimen Simplificado de Confianza";
        public static string REGIMEN_ACTIVIDADES_EMPRESARIALES_CON_INGRESOS = "Régimen de las Actividades Empresariales con ingresos a través de Plataformas Tecnológicas";




       

        
        /// <summary>
        /// The empty-string defaults never survive construction, because the only constructor
        /// overwrites both fields; a null argument leaves the field null.
        /// </summary>
        private string _clave = "";
        private string _descripcion = "";

        public RegimenFiscalUtilUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// Each call returns a new object, so two calls give two distinct instances that both have
        /// Clave "601". Equals is not overridden, so compare Clave rather than the references.
        /// </summary>
        public static RegimenFiscalUtilUtil _GENERAL_LEY_PERSONAS_MORALES()
        {
            return new RegimenFiscalUtilUtil("601", GENERAL_LEY_PERSONAS_MORALES);
        }


        public static RegimenFiscalUtilUtil _PERSONAS_MORALES_FINES_NO_LUCRATIVOS()
        {
            return new RegimenFiscalUtilUtil("603", PERSONAS_MORALES_FINES_NO_LUCRATIVOS);
        }

        public static RegimenFiscalUtilUtil _SUELDOS_SALARIOS_INGRESOS_ASIMILADOS()
        {
            return new RegimenFiscalUtilUtil("605", SUELDOS_SALARIOS_INGRESOS_ASIMILADOS);
        }

        public static RegimenFiscalUtilUtil _ARRENDAMIENTO()
        {
            return new RegimenFiscalUtilUtil("606", ARRENDAMIENTO);
        }

        public static RegimenFiscalUtilUtil _DEMAS_INGRESOS()
        {
            return new RegimenFiscalUtilUtil("608", DEMAS_INGRESOS);
        }

        public static RegimenFiscalUtilUtil _CONSOLIDACION()
        {
            return new RegimenFiscalUtilUtil("609", CONSOLIDACION);
        }

        public static RegimenFiscalUtilUtil _RESIDENTES_EXTRANJERO()
        {
            return new RegimenFiscalUtilUtil("610", RESIDENTES_EXTRANJERO);
        }

        public static RegimenFiscalUtilUtil _INGRESOS_DIVIDENDOS()
        {
            return new RegimenFiscalUtilUtil("611", INGRESOS_DIVIDENDOS);
        }

        public static RegimenFiscalUtilUtil _PERSONAS_FISICAS()
        {
            return new RegimenFiscalUtilUtil("612", PERSONAS_FISICAS);
        }

        public static RegimenFiscalUtilUtil _INGRESOS_INTERESES()
        {
            return new RegimenFiscalUtilUtil("614", INGRESOS_INTERESES);
        }

        public static RegimenFiscalUtilUtil _SIN_OBLIGACIONES_FISCALES()
        {
            return new RegimenFiscalUtilUtil("616", SIN_OBLIGACIONES_FISCALES);
        }

        public static RegimenFiscalUtilUtil _SOCIEDADES_COOPERATIVAS_PRODUCCION()
        {
            return new RegimenFiscalUtilUtil("620", SOCIEDADES_COOPERATIVAS_PRODUCCION);
        }

        public static RegimenFiscalUtilUtil _INCORPORACION_FISCAL()
        {
            return new RegimenFiscalUtilUtil("621", INCORPORACION_FISCAL);
        }

        public static RegimenFiscalUtilUtil _ACTIVIDADES_AGRICOLAS()
        {
            return new RegimenFiscalUtilUtil("622", ACTIVIDADES_AGRICOLAS);
        }

        public static RegimenFiscalUtilUtil _OPCIONAL_GRUPOS_SOCIEDADES()
        {
            return new RegimenFiscalUtilUtil("623", OPCIONAL_GRUPOS_SOCIEDADES);
        }

        public static RegimenFiscalUtilUtil _COORDINADOS()
        {
            return new RegimenFiscalUtilUtil("624", COORDINADOS);
        }

        public static RegimenFiscalUtilUtil _REGIMEN_ACTIVIDADES_EMPRESARIALES_CON_INGRESOS()
        {
            return new RegimenFiscalUtilUtil("625", REGIMEN_ACTIVIDADES_EMPRESARIALES_CON_INGRESOS);
        }

        public static RegimenFiscalUtilUtil _REGIMEN_SIMPLIFICADO_DE_CONFIANZA()
        {
            return new RegimenFiscalUtilUtil("626", REGIMEN_SIMPLIFICADO_DE_CONFIANZA);
        }

        public static RegimenFiscalUtilUtil _HIDROCARBUROS()
        {
            return new RegimenFiscalUtilUtil("628", HIDROCARBUROS);
        }

        /// <summary>
        /// Factories are not listed in key order: this one yields "607", and the prize-income one
        /// below yields "615". Position in the file is therefore no guide to the key sequence.
        /// </summary>
        public static RegimenFiscalUtilUtil _REGIMEN_ENAJENACION_ADQUISICION_BIENES()
        {
            return new RegimenFiscalUtilUtil("607",  REGIMEN_ENAJENACION_ADQUISICION_BIENES);
        }

        public static RegimenFiscalUtilUtil _REGIMEN_FISCALES_PREFERENTES()
        {
            return new RegimenFiscalUtilUtil("629", REGIMEN_FISCALES_PREFERENTES);
        }

        public static RegimenFiscalUtilUtil _ENAJENACION_ACCIONES()
        {
            return new RegimenFiscalUtilUtil("630", ENAJENACION_ACCIONES);
        }

        public static RegimenFiscalUtilUtil _REGIMEN_INGRESOS()
        {
            return new RegimenFiscalUtilUtil("615", REGIMEN_INGRESOS);
        }


        /// <summary>
        /// Settable after construction, so any holder can change an instance it got from a factory.
        /// Because each factory call creates its own object, such a change does not affect later
        /// factory results.
        /// </summary>
        public string Descripcion
        {
            get => _descripcion;
            set
            {
                _descripcion = value;
            }
        }

        public string Clave
        {
            get => _clave;
            set
            {
                _clave = value;
            }
        }

        /// <summary>
        /// Joins key and description with a hyphen, so _ARRENDAMIENTO() renders as
        /// "606-Arrendamiento". String concatenation treats a null part as empty, which gives
        /// "-Arrendamiento" for a null key.
        /// </summary>
        public override string ToString()
        {
            return this.Clave + "-" + this.Descripcion;
        }


    }
}
