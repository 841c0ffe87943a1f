/*
 * Pairs the importeGravado and importeExento amounts of a concept. Both are 0 until set, and each
 * setter passes its value to CFDIUtils.isMayorACero before storing it, so the check runs on every
 * change but not on the defaults.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Nomina
{
    public class ImporteConcepto
    {
        #region vars
        private double importeGravado;
        private double importeExento;
        #endregion
        #region publics
        public void setImporteGravado(double importeGravado)
        {
            CFDIUtils.isMayorACero(importeGravado);
            this.importeGravado = importeGravado;
        }

        public double getImporteGravado()
        {
            return this.importeGravado;
        }

        public void setImporteExento(double importeExento)
        {
            CFDIUtils.isMayorACero(importeExento);
            this.importeExento = importeExento;
        }

        public double getImporteExento()
        {
            return this.importeExento;
        }
        #endregion
    }
}
