/*
 * Stores the subsidy caused for employment, plus idOtroPago and uuid properties; the constructor
 * assigns the amount directly, while setSubsidioCausado first runs CFDIUtils.isMayorACero.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class SubsidioEmpleo
    {
        private double subSidioCausado;
        public String idOtroPago { get; set; }
        public String uuid { get; set; }

        public SubsidioEmpleo(double subSidioCausado)
        {
            this.subSidioCausado = subSidioCausado;
        }

        public void setSubsidioCausado(double subSidioCausado)
        {
            CFDIUtils.isMayorACero(subSidioCausado);
            this.subSidioCausado = subSidioCausado;
        }

        public double getSubsidioCausado()
        {
            return subSidioCausado;
        }
    }
}
