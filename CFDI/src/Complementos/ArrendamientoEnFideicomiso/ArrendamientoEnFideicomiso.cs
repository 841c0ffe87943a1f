/*
 * Holds the values of an ArrendamientoEnFideicomiso complement as public fields: one version
 * string, six double amounts and one description string. Each field has a set method that stores
 * the argument and returns that same value, because a C# assignment is itself an expression. Each
 * field also has a get method that reads it back. Nothing is validated or computed here, so
 * callers can also read and write the public fields directly, and both routes see the same data.
 */
using System;

namespace CFDI.src.Complementos.ArrendamientoEnFideicomiso
{
    public class ArrendamientoEnFideicomiso
    {
        public string Version;
        /// <summary>
        /// Numeric fields start at 0 until set, so an unset amount cannot be told apart from a real
        /// zero; the string fields start as null.
        /// </summary>
        public double PagProvEfecPorFiduc;
        public double RendimFideicom;
        public double DeduccCorresp;
        public double MontTotRet;
        public double MontResFiscDistFibras;
        public double MontOtrosConceptDistr;
        public string DescrMontOtrosConceptDistr;

        public string setVersion(string version)
        {
            // Returning the assignment lets a caller reuse the stored value in one expression; for
            // example x = a.setVersion(v) leaves both x and a.Version equal to v.
            return this.Version = version;
        }

        public string getVersion()
        {
            return this.Version;
        }

        public double setPagProvEfecPorFiduc(double pagProvEfecPorFiduc)
        {
            return this.PagProvEfecPorFiduc = pagProvEfecPorFiduc;
        }

        public double getPagProvEfecPorFiduc()
        {
            return this.PagProvEfecPorFiduc;
        }

        public double setRendimFideicom(double rendimFideicom)
        {
            return this.RendimFideicom = rendimFideicom;
        }

        public double getRendimFideicom()
        {
            return this.RendimFideicom;
        }

        public double setDeduccCorresp(double deduccCorresp)
        {
            return this.DeduccCorresp = deduccCorresp;
        }

        public double getDeduccCorresp()
        {
            return this.DeduccCorresp;
        }

        public double setMontTotRet(double montTotRet)
        {
            return this.MontTotRet = montTotRet;
        }

        public double getMontTotRet()
        {
            return this.MontTotRet;
        }

        public double setMontResFiscDistFibras(double montResFiscDistFibras)
        {
            return this.MontResFiscDistFibras = montResFiscDistFibras;
        }

        public double getMontResFiscDistFibras()
        {
            return this.MontResFiscDistFibras;
        }

        public double setMontOtrosConceptDistr(double montOtrosConceptDistr)
        {
            return this.MontOtrosConceptDistr = montOtrosConceptDistr;
        }

        public double getMontOtrosConceptDistr()
        {
            return this.MontOtrosConceptDistr;
        }

        public string setDescrMontOtrosConceptDistr(string DescrMontOtrosConceptDistr)
        {
            // The parameter has the same name as the field, so this. is what makes the assignment
            // target the field; a bare assignment would write back to the argument and leave the
            // field null.
            return this.DescrMontOtrosConceptDistr = DescrMontOtrosConceptDistr;
        }

        public string getDescrMontOtrosConceptDistr()
        {
            return this.DescrMontOtrosConceptDistr;
        }
    }
}
