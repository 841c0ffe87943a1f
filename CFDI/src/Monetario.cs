/*
 * Holds a currency code and an exchange rate as raw strings. Each getter passes its value through
 * CFDIUtils.cleanInput, so a field that was never set reads back as an empty string rather than
 * null.
 */
using CFDI.src.Utils;
using System;

namespace CFDI.src
{
    public class Monetario
    {
        private String moneda;
        private String tipoCambio;


        public Monetario(String moneda = null)
        {
            this.moneda = moneda;
        }

        public void setTipoCambio(String tipoCambio) {
            this.tipoCambio = tipoCambio;
        }

        public String getTipoCambio() {
            return CFDIUtils.cleanInput(tipoCambio);
        }

        public void setMoneda(String moneda) {
            this.moneda = moneda;
        }

        public String getMoneda() {
            return CFDIUtils.cleanInput(moneda);
        }
    }
}
