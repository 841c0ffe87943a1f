/*
 * Holds a version string and two double amounts, MontGanAcum and MontPerdDed, each defaulting to
 * 0, with setters that return the stored value and plain getters. The two amounts are independent,
 * so a caller may set either, both or neither.
 */
using System;

namespace CFDI.src.Complementos.OperacionesConDerivados
{
    public class OperacionesConDerivados
    {
        public string Version;
        public double MontGanAcum;
        public double MontPerdDed;

        public string setVersion(string version)
        {
            return this.Version = version;
        }

        public string getVersion()
        {
            return this.Version;
        }

        public double setMontGanAcum(double MontGanAcum)
        {
            return this.MontGanAcum = MontGanAcum;
        }

        public double getMontGanAcum()
        {
            return this.MontGanAcum;
        }

        public double setMontPerdDed(double MontPerdDed)
        {
            return this.MontPerdDed = MontPerdDed;
        }

        public double getMontPerdDed()
        {
            return this.MontPerdDed;
        }
    }
}
