/*
 * Stores four text values. The getters for periodicity, months and year trim the stored text and
 * then pass it through CFDIUtils.cleanInput. The UUID is returned untouched.
 */
using System;
using CFDI.src.Utils;
using System.Xml.Serialization;

namespace CFDI
{
    public class InformacionGlobal
    {
        private string Periodicidad;
        private string Meses;
        private string Año;
        private string uuid;

        public void setPeriodicidad(string periodicidad)
        {
            this.Periodicidad = periodicidad;
        }

        /// <summary>
        /// Trim is called on the field directly, so reading this value before any setter call, or
        /// after storing null, throws NullReferenceException. The same holds for getMeses and
        /// getAño.
        /// </summary>
        public string getPeriodicidad()
        {
            return CFDIUtils.cleanInput(Periodicidad.Trim());
        }

        public void setMeses(string meses)
        {
            this.Meses = meses;
        }

        public string getMeses()
        {
            return CFDIUtils.cleanInput(Meses.Trim());
        }

        public void setAño(string año)
        {
            this.Año = año;
        }

        public string getAño()
        {
            return CFDIUtils.cleanInput(Año.Trim());
        }

        public void setUUID(string uuid)
        {
            this.uuid = uuid;
        }

        public string getUUID()
        {
            return uuid;
        }
    }
}
