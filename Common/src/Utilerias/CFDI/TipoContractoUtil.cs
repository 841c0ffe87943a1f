/*
 * Pairs contract-type descriptions with two-digit string keys, with one static factory per type.
 * Each call returns a fresh instance that exposes its values through getter methods and renders as
 * "key-description". Keys run "01" to "10" in file order, followed by "99" for the catch-all
 * entry.
 */
namespace Common.src.Utilerias.CFDI
{
   public class TipoContractoUtil
    {
        /// <summary>
        /// The factories read these static descriptions at call time, so changing one affects only
        /// instances created afterwards.
        /// </summary>
        public static string CONTRATO_TRABAJO_TIEMPO_INDETERMINADO = "Contrato de trabajo por tiempo indeterminado";
        public static string CONTRATO_TRABAJO_OBRA_DETERMINADA = "Contrato de trabajo para obra determinada";
        public static string CONTRATO_TRABAJO_TIEMPO_DETERMINADO = "Contrato de trabajo por tiempo determinado";
        public static string CONTRATO_TRABAJO_TEMPORADA = "Contrato de trabajo por temporada";
        public static string CONTRATO_TRABAJO_SUJETO_PRUEBA = "Contrato de trabajo sujeto a prueba";
        public static string CONTRATO_TRABAJO_CAPACITACION_INICIAL = "Contrato de trabajo con capacitación inicial";
        public static string MODALIDAD_CONTRATACION_PAGO_HORA_LABORADA = "Modalidad de contratación por pago de hora laborada";
        public static string MODALIDAD_TRABAJO_COMISION_LABORAL = "Modalidad de trabajo por comisión laboral";
        public static string MODALIDADES_CONTRATACION_NO_RELACION_TRABAJO = "Modalidades de contratación donde no existe relación de trabajo";
        public static string JUBILACION_PENSION_RETIRO = "Jubilación, pensión, retiro.";
        public static string OTRO_CONTRATO = "Otro contrato";

        /// <summary>
        /// No setters exist, so these hold whatever the constructor received for the lifetime of
        /// the instance, including null.
        /// </summary>
        private string clave;
        private string descripcion;

        /// <summary>
        /// The constructor is public and performs no checks, so callers can create instances with
        /// keys outside the factories' set.
        /// </summary>
        public TipoContractoUtil(string clave, string descripcion)
        {
            this.clave = clave;
            this.descripcion = descripcion;
        }

        /// <summary>
        /// Keys keep their leading zero because they are strings, so "01" and "1" compare unequal.
        /// Code that matches a parsed number against these keys must format it with two digits.
        /// </summary>
        public static TipoContractoUtil _CONTRATO_TRABAJO_TIEMPO_INDETERMINADO()
        {
            return new TipoContractoUtil("01", CONTRATO_TRABAJO_TIEMPO_INDETERMINADO);
        }

        public static TipoContractoUtil _CONTRATO_TRABAJO_OBRA_DETERMINADA()
        {
            return new TipoContractoUtil("02", CONTRATO_TRABAJO_OBRA_DETERMINADA);
        }

        public static TipoContractoUtil _CONTRATO_TRABAJO_TIEMPO_DETERMINADO()
        {
            return new TipoContractoUtil("03", CONTRATO_TRABAJO_TIEMPO_DETERMINADO);
        }

        public static TipoContractoUtil _CONTRATO_TRABAJO_TEMPORADA()
        {
            return new TipoContractoUtil("04", CONTRATO_TRABAJO_TEMPORADA);
        }

        public static TipoContractoUtil _CONTRATO_TRABAJO_SUJETO_PRUEBA()
        {
            return new TipoContractoUtil("05", CONTRATO_TRABAJO_SUJETO_PRUEBA);
        }

        public static TipoContractoUtil _CONTRATO_TRABAJO_CAPACITACION_INICIAL()
        {
            return new TipoContractoUtil("06", CONTRATO_TRABAJO_CAPACITACION_INICIAL);
        }

        public static TipoContractoUtil _MODALIDAD_CONTRATACION_PAGO_HORA_LABORADA()
        {
            return new TipoContractoUtil("07", MODALIDAD_CONTRATACION_PAGO_HORA_LABORADA);
        }

        public static TipoContractoUtil _MODALIDAD_TRABAJO_COMISION_LABORAL()
        {
            return new TipoContractoUtil("08", MODALIDAD_TRABAJO_COMISION_LABORAL);
        }

        public static TipoContractoUtil _MODALIDADES_CONTRATACION_NO_RELACION_TRABAJO()
        {
            return new TipoContractoUtil("09", MODALIDADES_CONTRATACION_NO_RELACION_TRABAJO);
        }

        public static TipoContractoUtil _JUBILACION_PENSION_RETIRO()
        {
            return new TipoContractoUtil("10", JUBILACION_PENSION_RETIRO);
        }

        public static TipoContractoUtil _OTRO_CONTRATO()
        {
            // "99" is not contiguous with the other keys, so code that steps through key values
            // from "01" to "10" will not reach this entry.
            return new TipoContractoUtil("99", OTRO_CONTRATO);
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
        /// Example: _CONTRATO_TRABAJO_TEMPORADA() renders as "04-Contrato de trabajo por
        /// temporada".
        /// </summary>
        public override string ToString()
        {
            return this.getClave() + "-" + this.getDescripcion();
        }



    }
}
