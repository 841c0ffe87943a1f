/*
 * Describes a withholding payment type as a mutable code and description pair. Four factories each
 * return a fresh instance: codes 01 to 03 for definitive IVA, IEPS and ISR payments, and 04 for
 * provisional ISR.
 */
namespace Common.src.Utilerias
{
    public class TipoPagoRetencionUtil
    {
        /// <summary>
        /// The factories read these mutable static fields at each call, so reassigning one changes
        /// the description of every instance created afterwards, not of existing ones.
        /// </summary>
        public static string PAGO_DEFINITIVO_IVA = "Pago definitivo IVA";
        public static string PAGO_DEFINITIVO_IEPS = "Pago definitivo IEPS";
        public static string PAGO_DEFINITIVO_ISR = "Pago definitivo ISR";
        public static string PAGO_PROVISIONAL_ISR = "Pago provisional ISR";


        /// <summary>
        /// Both fields start empty, but the constructor always overwrites them with whatever it
        /// receives, null included.
        /// </summary>
        private string _clave = "";
        private string _descripcion = "";
        public TipoPagoRetencionUtil(string clave, string descripcion)
        {
            this._clave = clave;
            this._descripcion = descripcion;
        }
        /// <summary>
        /// Codes are fixed in the factories; the properties can still change them afterwards on a
        /// given instance.
        /// </summary>
        public static TipoPagoRetencionUtil _PAGO_DEFINITIVO_IVA()
        {
            return new TipoPagoRetencionUtil("01", PAGO_DEFINITIVO_IVA);
        }

        public static TipoPagoRetencionUtil _PAGO_DEFINITIVO_IEPS()
        {
            return new TipoPagoRetencionUtil("02", PAGO_DEFINITIVO_IEPS);
        }

        public static TipoPagoRetencionUtil _PAGO_DEFINITIVO_ISR()
        {
            return new TipoPagoRetencionUtil("03", PAGO_DEFINITIVO_ISR);
        }

        public static TipoPagoRetencionUtil _PAGO_PROVISIONAL_ISR()
        {
            return new TipoPagoRetencionUtil("04", PAGO_PROVISIONAL_ISR);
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
        /// Produces code, dash, description, for example "04 - Pago provisional ISR"; a null part
        /// concatenates as empty.
        /// </summary>
        public override string ToString()
        {
            return Clave + " - " + Descripcion;
        }
    }
}
