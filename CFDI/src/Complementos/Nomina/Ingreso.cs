/*
 * Holds the ingresosAcomulable and ingresosNoAcomulable amounts. The constructor sends both
 * through their setters, so CFDIUtils.isMayorACero runs on each value at construction as well as
 * on later changes.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class Ingreso
    {
        private double ingresosAcomulable;
        private double ingresosNoAcomulable;

        public Ingreso(double ingresosAcomulable, double ingresosNoAcomulable)
        {
            this.ingresosAcomulable = setIngresosAcomulable(ingresosAcomulable);
            this.ingresosNoAcomulable = setIngresosNoAcomulable(ingresosNoAcomulable);
        }
        /// <summary>
        /// Returns the stored value so the constructor can use the call as an expression; the field
        /// is already set when that assignment runs.
        /// </summary>
        public double setIngresosAcomulable(double ingresosAcomulable)
        {
            CFDIUtils.isMayorACero(ingresosAcomulable);
            this.ingresosAcomulable = ingresosAcomulable;
            return ingresosAcomulable;
        }
        public double getIngresosAcomulable()
        {
            return this.ingresosAcomulable;
        }
        public double setIngresosNoAcomulable(double ingresosNoAcomulable)
        {
            CFDIUtils.isMayorACero(ingresosNoAcomulable);
            this.ingresosNoAcomulable = ingresosNoAcomulable;
            return ingresosNoAcomulable;
        }
        public double getIngresosNoAcomulable()
        {
            return this.ingresosNoAcomulable;
        }
    }
}
