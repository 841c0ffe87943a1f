/*
 * Represents one withheld-tax line of a retention total: a base amount, a tax code, a withheld
 * amount and a payment type, plus the owning TotalesRetencion passed in through the constructor.
 * The amount getters return the stored double after CFDIUtils.convertDoubleGlobalizationUSD, which
 * rounds to six decimals. The string getters return their values exactly as stored, without
 * cleanInput.
 */
using CFDI.src.Utils;
using System;

namespace CFDI.src
{
    public class TotalesImpuestoRetenido
    {
        private TotalesRetencion Totales;
        private double BaseRet = 0;
        private String ImpuestoRet = "";
        private double MontoRet = 0;  
        private String TipoPagoRet = "";

        public TotalesImpuestoRetenido(double baseRet, String impuestoRet, double montoRet,String tipo, TotalesRetencion totales) {
            this.Totales = totales;
            this.BaseRet = baseRet;
            this.ImpuestoRet = impuestoRet;
            this.MontoRet = montoRet;
            this.TipoPagoRet = tipo;
        }

        /// <summary>
        /// Only positive values go through isRequered, on their text form; zero and negative values
        /// skip that call. In every case the value is stored and then returned unchanged.
        /// </summary>
        public double setBaseRet(double ibase)
        {
            if (ibase > 0) {
                CFDIUtils.isRequered(Convert.ToString(ibase));
            }
            this.BaseRet = ibase;
            return ibase;
        }

        public double getBaseRet()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.BaseRet);
        }

        public String setImpuestoRet(String imp)
        {
            this.ImpuestoRet = imp;
            return imp;
        }

        public string getImpuestoRet()
        {
            return this.ImpuestoRet;
        }

        /// <summary>
        /// Follows the same path as setBaseRet.
        /// </summary>
        public double setMontoRet(double monto)
        {
            if (monto > 0) {
                CFDIUtils.isRequered(Convert.ToString(monto));
            }
            this.MontoRet = monto;
            return monto;
        }

        public double getMontoRet()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(this.MontoRet); 
        }

        public string setTipoPagoRet(string tipoPagoRet) {
            this.TipoPagoRet = tipoPagoRet;
            return tipoPagoRet;
        }

        public string getTipoPagoRet() {
            return this.TipoPagoRet;
        }

    }
}
