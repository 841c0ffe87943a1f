/*
 * Holds three optional strings: a fiscal residence, a registration ID and a bank name. Setters
 * store their input unchanged. Getters return it through CFDIUtils.cleanInput, so unset fields
 * read back as empty strings and commas come back as spaces.
 */
using CFDI.src.Utils;
using System;

namespace CFDI.src
{
    public class ResidenciaFiscal
    {
        private String residencia;

        private String numeroRegistroId;

        private String nombreBanco;

        public void setResidenciaFiscal(String residenciaFiscal) {
            this.residencia = residenciaFiscal;
        }

        public string getResidenciaFiscal() {
            return CFDIUtils.cleanInput(this.residencia);
        }

        public void setNumeroRegistroID(String numeroRegistroId) {
            this.numeroRegistroId = numeroRegistroId;
        }

        public string getNumeroRegistroID() {
            return CFDIUtils.cleanInput(this.numeroRegistroId);
        }

        public void setNombreBanco(String nombreBanco) {
            this.nombreBanco = nombreBanco;
        }

        public string getNombreBanco() {
            return CFDIUtils.cleanInput(this.nombreBanco);
        }

        public ResidenciaFiscal() { }

    }
}
