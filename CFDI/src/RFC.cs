/*
 * Wraps an RFC string that CFDIUtils.isValidRFC checks both on construction and on every call to
 * setRFC. A null or empty value skips the pattern check and is stored as given.
 */
using CFDI.src.Utils;
using System;

namespace CFDI.src
{
    public class RFC
    {
        private string valor;

        public RFC(String valor)
        {
            this.valor = setRFC(valor);
        }

        public String setRFC(String valor)
        {
            CFDIUtils.isValidRFC(valor);
            this.valor = valor;
            return valor;
        }

        public String getRFC()
        {
            return this.valor;
        }

        public override String ToString()
        {
            return this.getRFC();
        }
    }
}
