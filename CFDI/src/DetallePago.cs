/*
 * Holds the payment details of a document: date, form, method, conditions and account number.
 * Setters store values as given, and only the condition string is checked on entry. The form,
 * method and account getters pass the stored text through CFDIUtils.cleanInput on the way out.
 */
using CFDI.src.Utils;

namespace CFDI.src
{
    public class DetallePago
    {
        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, until setFechaPago is called.
        /// </summary>
        private System.DateTime fechaPago;
        private string formaPago;
        private string metodoPago;
        private string condicionPago;
        private string numeroCuentaPago;

        /// <summary>
        /// Both arguments are optional and default to null, in which case the getters hand null to
        /// cleanInput.
        /// </summary>
        public DetallePago(string formaPago = null, string metodoPago = null)
        {
            this.formaPago = formaPago;
            this.metodoPago = metodoPago;
        }

        public void setFechaPago(System.DateTime fechaPago)
        {
            this.fechaPago = fechaPago;
        }

        public System.DateTime getFechaPago()
        {
            return this.fechaPago;
        }

        public void setFormaPago(string formaPago)
        {
            this.formaPago = formaPago;
        }

        public string getFormaPago()
        {
            return CFDIUtils.cleanInput(this.formaPago);
        }

        public void setMetodoPago(string metodoPago)
        {
            this.metodoPago = metodoPago;
        }

        public string getMetodoPago()
        {
            return CFDIUtils.cleanInput(this.metodoPago);
        }

        public void setCondicionPago(string condicionPago)
        {
            // Null or empty conditions skip the check and are stored as is.
            if (!string.IsNullOrEmpty(condicionPago))
            {
                CFDIUtils.isValidMenorQueMilMayorQueUno(condicionPago);
            }
            this.condicionPago = condicionPago;
        }

        public string getCondicionPago()
        {
            return this.condicionPago;
        }

        public void setNumeroCuentaPago(string numeroCuentaPago)
        {
            this.numeroCuentaPago = numeroCuentaPago;
        }

        public string getNumeroCuentaPAgo()
        {
            return CFDIUtils.cleanInput(this.numeroCuentaPago);
        }
    }
}
