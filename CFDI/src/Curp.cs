using CFDI.src.Utils;

namespace CFDI.src
{
    public class CURP
    {
        private string _curp;

        public CURP(string curp)
        {
            // The stored field ends up as the trimmed value, overwriting the raw one that setCupr
            // just stored.
            this._curp = setCupr(curp);
        }
		
        /// <summary>
        /// Stores the value without validation or trimming, unlike the constructor.
        /// </summary>
        public void curp(string curp)
        {
            this._curp = curp;
        }
		
        public string getCurp()
        {
            return this._curp;
        }
        
        /// <summary>
        /// Validates only non-empty input, then stores the raw value and returns the trimmed one; a
        /// null value is returned as null.
        /// </summary>
        public string setCupr(string curp)
        {
            if (!string.IsNullOrEmpty(curp))
            {
                CFDIUtils.isValidCurp(curp);
            }
            this._curp = curp;

            return curp == null ? null : curp.Trim();
        }        
    }
}
