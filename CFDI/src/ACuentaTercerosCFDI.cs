/*
 * Keeps four text values about a third party. Each setter stores its argument as given, with no
 * checks. Each getter passes the stored value through CFDIUtils.cleanInput before returning it, so
 * the field keeps the raw text and the cleaning is done again on every read.
 */
using CFDI.src.Utils;
using System.Xml.Serialization;

namespace CFDI.src
{
    public class ACuentaTercerosCFDI { 

        private string RfcACuentaTerceros;
        private string NombreACuentaTerceros;
        private string RegimenFiscalACuentaTerceros;
        private string DomicilioFiscalACuentaTerceros;


        /// <summary>
        /// Only this getter and the three below it clean the value. Code that reads the private
        /// fields directly, such as serialization by reflection, sees the uncleaned text.
        /// </summary>
        public string getRfcACuentaTerceros()
        {
            return CFDIUtils.cleanInput(RfcACuentaTerceros);
        }

        public void setRfcACuentaTerceros(string rfc)
        {
            this.RfcACuentaTerceros = rfc;
        }

        public string getNombreACuentaTerceros()
        {
            return CFDIUtils.cleanInput(NombreACuentaTerceros);
        }

        public void setNombreACuentaTerceros(string nombre)
        {
            this.NombreACuentaTerceros = nombre;
        }

        public string getRegimenFiscalACuentaTerceros()
        {
            return CFDIUtils.cleanInput(RegimenFiscalACuentaTerceros);
        }

        public void setRegimenFiscalACuentaTerceros(string regimen)
        {
            this.RegimenFiscalACuentaTerceros = regimen;

        }
        public string getDomicilioFiscalACuentaTerceros()
        {
            return CFDIUtils.cleanInput(DomicilioFiscalACuentaTerceros);
        }

        public void setDomicilioFiscalACuentaTerceros(string domicilio)
        {
            this.DomicilioFiscalACuentaTerceros = domicilio;
            
        }
    }
}
