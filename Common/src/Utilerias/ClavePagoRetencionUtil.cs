/*
 * Defines a fixed catalog of 28 payment-retention keys, each pairing a two-digit string code from
 * "01" to "28" with a Spanish description text. The public static string fields hold the
 * description texts. A matching static factory method builds a new ClavePagoRetencionUtil from a
 * hard-coded code and that field's current value. Instances are plain mutable holders of Clave and
 * Descripcion, and ToString joins the two for display. Nothing looks a code up: callers pick an
 * entry by calling its factory or build one directly with the constructor.
 */
using System;

namespace Common.src.Utilerias
{
    /// <summary>
    /// An instance has no link back to the catalog. The constructor accepts any code and
    /// description, and both properties can be reassigned later, so nothing keeps a code matched to
    /// its text.
    /// </summary>
    public class ClavePagoRetencionUtil
    {
        /// <summary>
        /// These fields are neither readonly nor const, and each factory reads its field at call
        /// time. Reassigning one therefore changes the description of every object built
        /// afterwards, but not of objects already built.
        /// </summary>
        public static String SERVICIOS_PROFESIONALES = "Servicios profesionales";
        public static String REGALÍAS_POR_DERECHOS_DE_AUTOR = "Regalías por derechos de autor";
        public static String AUTOTRANSPORTE_TERRESTRE_CARGA = "Autotransporte terrestre de carga";
        public static String SERVICIOS_PRESTADOS_POR_COMISIONISTAS= "Servicios prestados por comisionistas";
        public static String ARRENDAMIENTO= "Arrendamiento";
        public static String ENAJENACIÓN_DE_ACCIONES= "Enajenación de Acciones";
        public static String ENAJENACION_BIENES_OBJETO_LIEPS= "Enajenación de bienes objeto de la LIEPS, a través de mediadores, agentes, representantes, corredores, consignatarios o distribuidores.";
        public static String ENAJENACIÓN_BIENES_INMUEBLES_CONSIGNADA_ESCRITURA_PÚBLICA= "Enajenación de bienes inmuebles consignada en escritura pública.";
        public static String ENAJENACIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA= "Enajenación de otros bienes, no consignada en escritura pública.";
        public static String ADQUISICIÓN_DESPERDICIOS_INDUSTRIALES= "Adquisición de desperdicios industriales.";
        public static String ADQUISICIÓN_BIENES_CONSIGNADA_ESCRITURA_PÚBLICA = "Adquisición de bienes consignada en escritura pública";
        public static String ADQUISICIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA= "Adquisición de otros bienes, no consignada en escritura pública";
        public static String OTROS_RETIROS_AFORE= "Otros retiros de AFORE";
        public static String DIVIDENDOS_O_UTILIDADES_DISTRIBUIDAS= "Dividendos o utilidades distribuidas";
        public static String REMANENTE_DISTRIBUIBLE = "Remanente distribuible";
        public static String INTERESES = "Intereses";
        public static String ARRENDAMIENTO_FIDEICOMISO= "Arrendamiento en fideicomiso";
        public static String PAGOS_REALIZADOS_FAVOR_DE_RESIDENTES_EN_EL_EXTRANJERO= "Pagos realizados a favor de residentes en el extranjero";
        public static String ENAJENACIÓN_DE_ACCIONES_U_OPERACIONES_EN_BOLSA_VALORES= "Enajenación de acciones u operaciones en bolsa de valores";
        public static String OBTENCIÓN_DE_PREMIOS= "Obtención de premios";
        public static String FIDEICOMISOS_QUE_NO_REALIZAN_ACTIVIDADES_EMPRESARIALES= "Fideicomisos que no realizan actividades empresariales";
        public static String PLANES_PERSONALES_DE_RETIRO= "Planes personales de retiro";
        public static String INTERESES_REALES_DEDUCIBLES_POR_CRÉDITOS_HIPOTECARIOS= "Intereses reales deducibles por créditos hipotecarios";
        public static String OPERACIONES_FINANCIERAS_DERIVADAS_DE_CAPITAL= "Operaciones Financieras Derivadas de Capital";
        public static String OTRO_TIPO_DE_RETENCIONES= "Otro tipo de retenciones";
        public static String SERVICIOS_MEDIANTE_PLATAFORMAS_TECNOLÓGICAS= "Servicios mediante Plataformas Tecnológicas";
        public static String SECTOR_FINANCIERO= "Sector Financiero";
        /// <summary>
        /// Both backing fields start as empty strings, but the constructor always overwrites them,
        /// so a null passed in stays null.
        /// </summary>
        public static String PAGOS_Y_RETENCIONES_A_CONTRIBUYENTES_DEL_RIF= "Pagos y retenciones a Contribuyentes del RIF"; private String _clave="",_descripcion="";

        /// <summary>
        /// Stores the values as given, with no check on format, range or pairing; any string,
        /// including one outside "01" to "28", is accepted.
        /// </summary>
        public ClavePagoRetencionUtil(String clave,String descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// Setters write straight to the backing fields, and ToString reads through these
        /// properties, so a change shows up in the next ToString call.
        /// </summary>
        public String Descripcion { get => _descripcion; set => _descripcion = value; }
        public String Clave { get => _clave; set => _clave = value; }

        /// <summary>
        /// Each call returns a new object. The class does not override Equals or ==, so two results
        /// of the same factory compare unequal even though their Clave and Descripcion match;
        /// compare Clave to tell entries apart.
        /// </summary>
        public static ClavePagoRetencionUtil _SERVICIOS_PROFESIONALES()
        {
            return new ClavePagoRetencionUtil("01", SERVICIOS_PROFESIONALES);
        }

        public static ClavePagoRetencionUtil _REGALÍAS_POR_DERECHOS_DE_AUTOR()
        {
            return new ClavePagoRetencionUtil("02", REGALÍAS_POR_DERECHOS_DE_AUTOR);
        }

        public static ClavePagoRetencionUtil _AUTOTRANSPORTE_TERRESTRE_CARGA()
        {
            return new ClavePagoRetencionUtil("03", AUTOTRANSPORTE_TERRESTRE_CARGA);
        }

        public static ClavePagoRetencionUtil _SERVICIOS_PRESTADOS_POR_COMISIONISTAS()
        {
            return new ClavePagoRetencionUtil("04", SERVICIOS_PRESTADOS_POR_COMISIONISTAS);
        }

        public static ClavePagoRetencionUtil _ARRENDAMIENTO()
        {
            return new ClavePagoRetencionUtil("05", ARRENDAMIENTO);
        }

        public static ClavePagoRetencionUtil _ENAJENACIÓN_DE_ACCIONES()
        {
            return new ClavePagoRetencionUtil("06", ENAJENACIÓN_DE_ACCIONES);
        }

        public static ClavePagoRetencionUtil _ENAJENACION_BIENES_OBJETO_LIEPS()
        {
            return new ClavePagoRetencionUtil("07", ENAJENACION_BIENES_OBJETO_LIEPS);
        }

        public static ClavePagoRetencionUtil _ENAJENACIÓN_BIENES_INMUEBLES_CONSIGNADA_ESCRITURA_PÚBLICA()
        {
            return new ClavePagoRetencionUtil("08", ENAJENACIÓN_BIENES_INMUEBLES_CONSIGNADA_ESCRITURA_PÚBLICA);
        }

        public static ClavePagoRetencionUtil _ENAJENACIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA()
        {
            return new ClavePagoRetencionUtil("09", ENAJENACIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA);
        }

        public static ClavePagoRetencionUtil _ADQUISICIÓN_DESPERDICIOS_INDUSTRIALES()
        {
            return new ClavePagoRetencionUtil("10", ADQUISICIÓN_DESPERDICIOS_INDUSTRIALES);
        }

        public static ClavePagoRetencionUtil _ADQUISICIÓN_BIENES_CONSIGNADA_ESCRITURA_PÚBLICA()
        {
            return new ClavePagoRetencionUtil("11", ADQUISICIÓN_BIENES_CONSIGNADA_ESCRITURA_PÚBLICA);
        }

        public static ClavePagoRetencionUtil _ADQUISICIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA()
        {
            return new ClavePagoRetencionUtil("12", ADQUISICIÓN_OTROS_BIENES_NO_CONSIGNADA_ESCRITURA_PÚBLICA);
        }

        /// <summary>
        /// The method name is spelled as shown while the field it reads is OTROS_RETIROS_AFORE;
        /// callers must use this exact name to get code "13".
        /// </summary>
        public static ClavePagoRetencionUtil _OTR_OS_RETIROS_AFORE()
        {
            return new ClavePagoRetencionUtil("13", OTROS_RETIROS_AFORE);
        }

        public static ClavePagoRetencionUtil _DIVIDENDOS_O_UTILIDADES_DISTRIBUIDAS()
        {
            return new ClavePagoRetencionUtil("14", DIVIDENDOS_O_UTILIDADES_DISTRIBUIDAS);
        }

        public static ClavePagoRetencionUtil _REMANENTE_DISTRIBUIBLE()
        {
            return new ClavePagoRetencionUtil("15", REMANENTE_DISTRIBUIBLE);
        }

        public static ClavePagoRetencionUtil _INTERESES()
        {
            return new ClavePagoRetencionUtil("16", INTERESES);
        }

        public static ClavePagoRetencionUtil _ARRENDAMIENTO_FIDEICOMISO()
        {
            return new ClavePagoRetencionUtil("17", ARRENDAMIENTO_FIDEICOMISO);
        }

        public static ClavePagoRetencionUtil _PAGOS_REALIZADOS_FAVOR_DE_RESIDENTES_EN_EL_EXTRANJERO()
        {
            return new ClavePagoRetencionUtil("18", PAGOS_REALIZADOS_FAVOR_DE_RESIDENTES_EN_EL_EXTRANJERO);
        }
        
        public static ClavePagoRetencionUtil _ENAJENACIÓN_DE_ACCIONES_U_OPERACIONES_EN_BOLSA_VALORES()
        {
            return new ClavePagoRetencionUtil("19", ENAJENACIÓN_DE_ACCIONES_U_OPERACIONES_EN_BOLSA_VALORES);
        }

        public static ClavePagoRetencionUtil _OBTENCIÓN_DE_PREMIOS()
        {
            return new ClavePagoRetencionUtil("20", OBTENCIÓN_DE_PREMIOS);
        }

        public static ClavePagoRetencionUtil _FIDEICOMISOS_QUE_NO_REALIZAN_ACTIVIDADES_EMPRESARIALES()
        {
            return new ClavePagoRetencionUtil("21", FIDEICOMISOS_QUE_NO_REALIZAN_ACTIVIDADES_EMPRESARIALES);
        }

        public static ClavePagoRetencionUtil _PLANES_PERSONALES_DE_RETIRO()
        {
            return new ClavePagoRetencionUtil("22", PLANES_PERSONALES_DE_RETIRO);
        }

        public static ClavePagoRetencionUtil _INTERESES_REALES_DEDUCIBLES_POR_CRÉDITOS_HIPOTECARIOS()
        {
            return new ClavePagoRetencionUtil("23", INTERESES_REALES_DEDUCIBLES_POR_CRÉDITOS_HIPOTECARIOS);
        }

        public static ClavePagoRetencionUtil _OPERACIONES_FINANCIERAS_DERIVADAS_DE_CAPITAL()
        {
            return new ClavePagoRetencionUtil("24", OPERACIONES_FINANCIERAS_DERIVADAS_DE_CAPITAL);
        }

        public static ClavePagoRetencionUtil _OTRO_TIPO_DE_RETENCIONES()
        {
            return new ClavePagoRetencionUtil("25", OTRO_TIPO_DE_RETENCIONES);
        }

        public static ClavePagoRetencionUtil _SERVICIOS_MEDIANTE_PLATAFORMAS_TECNOLÓGICAS()
        {
            return new ClavePagoRetencionUtil("26", SERVICIOS_MEDIANTE_PLATAFORMAS_TECNOLÓGICAS);
        }

        public static ClavePagoRetencionUtil _SECTOR_FINANCIERO()
        {
            return new ClavePagoRetencionUtil("27", SECTOR_FINANCIERO);
        }

        /// <summary>
        /// Codes follow the same order as the fields, one factory per field, and this is the
        /// highest, "28". Each code is written by hand in its factory, not derived from position.
        /// </summary>
        public static ClavePagoRetencionUtil _PAGOS_Y_RETENCIONES_A_CONTRIBUYENTES_DEL_RIF()
        {
            return new ClavePagoRetencionUtil("28", PAGOS_Y_RETENCIONES_A_CONTRIBUYENTES_DEL_RIF);
        }

        /// <summary>
        /// Joins code and description with " - ", so _SERVICIOS_PROFESIONALES() prints "01 -
        /// Servicios profesionales". A null Clave or Descripcion concatenates as empty, giving for
        /// example " - Servicios profesionales".
        /// </summary>
        public override String ToString()
        {
            return Clave+" - "+ Descripcion;
        }
    }
}
