/*
 * Holds one property account number; the constructor or setNumero stores it raw, and getNumero
 * returns it trimmed and passed through CFDIUtils.cleanInput.
 */
using CFDI.src.Utils;

namespace CFDI.src
{
    public class CuentaPredial
    { 
        private string _numero;
        public CuentaPredial(string numero) 
        {
            this._numero = numero;
        }
 
		public void setNumero(string numero)
        {
            this._numero = numero;
        }
		
		public string getNumero()
        {
            return CFDIUtils.cleanInput(this._numero.Trim());
        }
       
    }
}
