/*
 * Holds the subtotal, total and discount amounts. Each setter runs CFDIUtils.isMayorACero and
 * IsValidImporte on the value, the latter on its string form, before storing it. The getters
 * return the value passed through convertDoubleGlobalizationUSD.
 */
using CFDI.src.Utils;

namespace CFDI.src
{
    public class Divisa
    {
        private double subTotal;
        private double total;
        private double descuento;

        public Divisa(double subTotal, double total)
        {
            // The setters store the field themselves and return the same value, so each field here
            // is assigned twice with one number; descuento stays 0.
            this.subTotal = setSubtotal(subTotal);
            this.total = setTotal(total);
        }

        public double setSubtotal(double subTotal)
        {
            CFDIUtils.isMayorACero(subTotal);
            CFDIUtils.IsValidImporte(System.Convert.ToString(subTotal));            
            this.subTotal = subTotal;
            return subTotal;
        }

        public double getSubTotal()
        {
            // The converted value is written back to the field, so each call converts the result
            // of the previous call; getTotal does not write back.
            subTotal = CFDIUtils.convertDoubleGlobalizationUSD(subTotal);
            return this.subTotal;
        }

        public double setTotal(double total)
        {
            CFDIUtils.isMayorACero(total);
            CFDIUtils.IsValidImporte(System.Convert.ToString(total));
            this.total = total;
            return total;
        }

        public double getTotal()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(total);
        }

        public double setDescuento(double descuento)
        {
            CFDIUtils.isMayorACero(descuento);
            CFDIUtils.IsValidImporte(System.Convert.ToString(descuento));
            this.descuento = descuento;
            return descuento;
        }

        public double getDescuento()
        {
            descuento = CFDIUtils.convertDoubleGlobalizationUSD(descuento);
            return descuento;
        }
    }
}
