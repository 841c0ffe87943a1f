/*
 * Holds a job title and a job-risk value as raw strings. Setters store input unchanged and return
 * it, while getters pass the stored text through CFDIUtils.cleanInput on every read.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class ActividadPuesto
    {
        private string puesto;
        private string riesgoPuesto;

        public ActividadPuesto(String puesto = null, String riesgoPuesto = null) 
        {
            this.puesto = puesto;
            this.riesgoPuesto = riesgoPuesto;
        }
        public string setPuesto(string puesto)
        {
            // The assignment expression returns the raw value just stored, not the cleaned form
            // that getPuesto gives back.
            return this.puesto = puesto;
        }
        public string getPuesto()
        {
            return CFDIUtils.cleanInput(this.puesto);
        }
        public string setRiesgoPuesto(string riesgoPuesto)
        {
            return this.riesgoPuesto = riesgoPuesto;
        }
        public string getRiesgoPuesto()
        {
            return CFDIUtils.cleanInput(this.riesgoPuesto);
        }
    }
}
