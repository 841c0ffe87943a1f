/*
 * Employer data for the payroll complement: origin RFC, employer registration, CURP and entity,
 * each stored and returned as-is through get/set pairs with no validation, plus a public uuid
 * property.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class Patron
    {
        private RFC rfcPatronOrigen;
        private String registroPatronal;
        private CURP curp;
        private Entidad entidad;
        /// <summary>
        /// Public auto-property; no method in the class reads or writes it.
        /// </summary>
        public String uuid { get; set; }

        public void setRfcPatronOrigen(RFC rfcPatronOrigen)
        {
            this.rfcPatronOrigen = rfcPatronOrigen;
        }

        public RFC getRfcPatronOrigen()
        {
            return rfcPatronOrigen;
        }

        public void setRegistroPatronal(String registroPatronal)
        {
            this.registroPatronal = registroPatronal;
        }

        public String getRegistroPatronal()
        {
            return registroPatronal;
        }

        public void setCurp(CURP curp)
        {
            this.curp = curp;
        }

        public CURP getCurp()
        {
            return curp;
        }

        public void setEntidad(Entidad entidad)
        {
            this.entidad = entidad;
        }

        public Entidad getEntidad()
        {
            return entidad;
        }
    }
}
