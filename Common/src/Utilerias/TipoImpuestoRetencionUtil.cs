/*
 * Describes a withholding tax type as a mutable code and description pair. Factories build ISR as
 * 01, IVA as 02 and IEPS as 03.
 */
namespace Common.src.Utilerias
{
    public class TipoImpuestoRetencionUtil
    {

        /// <summary>
        /// These are public, non-readonly statics; reassigning one changes the description of every
        /// instance the factories create afterwards.
        /// </summary>
        public static string ISR = "ISR";
        public static string IVA = "IVA";
        public static string IEPS = "IEPS";


        private string _clave = "";
        private string _descripcion = "";
        public TipoImpuestoRetencionUtil(string clave, string descripcion)
        {
            this._clave = clave;
            this._descripcion = descripcion;
        }

        /// <summary>
        /// Each factory call returns a new instance, and the class defines no equality, so two
        /// _ISR() results are different objects.
        /// </summary>
        public static TipoImpuestoRetencionUtil _ISR()
        {
            return new TipoImpuestoRetencionUtil("01", ISR);
        }

        public static TipoImpuestoRetencionUtil _IVA()
        {
            return new TipoImpuestoRetencionUtil("02", IVA);
        }

        public static TipoImpuestoRetencionUtil _IEPS()
        {
            return new TipoImpuestoRetencionUtil("03", IEPS);
        }

        public string Descripcion
        {
            get
            {
                return this._descripcion;
            }
            set
            {
                this._descripcion = value;
            }
        }

        public string Clave
        {
            get
            {
                return this._clave;
            }
            set
            {
                this._clave = value;
            }
        }

        /// <summary>
        /// Formats as code, dash, description, for example "02 - IVA".
        /// </summary>
        public override string ToString()
        {
            return Clave + " - " + Descripcion;
        }


    }
}
