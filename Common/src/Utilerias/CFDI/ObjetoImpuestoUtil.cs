/*
 * Builds key and description objects for three tax-object options, keyed "01" to "03". Each
 * factory returns a new, mutable instance whose description is read from the matching static
 * string when called.
 */
namespace Common.src.Utilerias.CFDI
{
    public class ObjetoImpuestoUtil
    {
        public static string NO_OBJETO_IMPUESTO = "No objeto de impuesto";
        public static string SI_OBJETO_IMPUESTO = "Sí objeto de impuesto";
        public static string SI_OBJETO_IMPUESTO_NO_OBLIGADO = "Sí objeto del impuesto y no obligado al desglose";
        private string _clave = "";
        private string _descripcion = "";

        public ObjetoImpuestoUtil(string clave, string descripcion)
        {
            _clave = clave;
            _descripcion = descripcion;
        }

        /// <summary>
        /// No instance is shared between calls, so setting properties on one result leaves others
        /// unchanged.
        /// </summary>
        public static ObjetoImpuestoUtil _NO_OBJETO_IMPUESTO()
        {
            return new ObjetoImpuestoUtil("01", NO_OBJETO_IMPUESTO);
        }

        public static ObjetoImpuestoUtil _SI_OBJETO_IMPUESTO()
        {
            return new ObjetoImpuestoUtil("02", SI_OBJETO_IMPUESTO);
        }

        public static ObjetoImpuestoUtil _SI_OBJETO_IMPUESTO_NO_OBLIGADO()
        {
            return new ObjetoImpuestoUtil("03", SI_OBJETO_IMPUESTO_NO_OBLIGADO);
        }

        /// <summary>
        /// For example, _SI_OBJETO_IMPUESTO() prints as "02-Sí objeto de impuesto".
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
