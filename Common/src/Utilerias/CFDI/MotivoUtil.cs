/*
 * Builds key and description objects for four reasons, keyed "01" to "04". Each factory creates a
 * new instance and reads its static description at call time. Clave and Descripcion can be changed
 * afterwards on that instance alone.
 */
namespace Common.src.Utilerias.CFDI
{
    public class MotivoUtil
    {
        public static string EMITIDO_CON_ERRORES_CON_RELACION = "Comprobantes emitidos con errores con relación";
        public static string EMITIDO_CON_ERRORES_SIN_RELACION = "Comprobantes emitidos con errores sin relación";
        public static string NO_LLEVO_A_CABO_OPERACION = "No se llevó a cabo la operación";
        public static string OPERACION_NOMINATIVA_RELACIONAda_FACTURA_GLOBAL = "Operación nominativa relacionada en una factura global";
        private string _clave = "";
        private string _descripcion = "";

        public MotivoUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        public static MotivoUtil _EMITIDO_CON_ERRORES_CON_RELACION()
        {
            return new MotivoUtil("01", EMITIDO_CON_ERRORES_CON_RELACION);
        }

        public static MotivoUtil _EMITIDO_CON_ERRORES_SIN_RELACION()
        {
            return new MotivoUtil("02", EMITIDO_CON_ERRORES_SIN_RELACION);
        }

        /// <summary>
        /// The key comes from the factory, not from its position in the class. This factory yields
        /// "04" even though it is declared before the one that yields "03".
        /// </summary>
        public static MotivoUtil _OPERACION_NOMINATIVA_RELACIONAda_FACTURA_GLOBAL()
        {
            return new MotivoUtil("04", OPERACION_NOMINATIVA_RELACIONAda_FACTURA_GLOBAL);
        }

        /// <summary>
        /// Yields key "03", so all four factories together cover 01 through 04 with no gaps.
        /// </summary>
        public static MotivoUtil _NO_LLEVO_A_CABO_OPERACION()
        {
            return new MotivoUtil("03", NO_LLEVO_A_CABO_OPERACION);
        }

        /// <summary>
        /// For example, _NO_LLEVO_A_CABO_OPERACION() prints as "03-No se llevó a cabo la
        /// operación".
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
