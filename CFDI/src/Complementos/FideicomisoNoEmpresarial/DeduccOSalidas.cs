/*
 * Holds the DeduccOSalidas values: one IntegracEgresos reference and three double amounts, each
 * with set and get methods where the setter returns what it stored.
 */
namespace CFDI.src.Complementos.FideicomisoNoEmpresarial
{
    public class DeduccOSalidas
    {
        /// <summary>
        /// The field is named IntegracIngresos but is typed IntegracEgresos, and it is what
        /// setIntegracEgresos and getIntegracEgresos read and write. It is not initialized, so
        /// getIntegracEgresos returns null until a setter call.
        /// </summary>
        public IntegracEgresos IntegracIngresos;
        /// <summary>
        /// The three amounts default to 0 and are stored exactly as passed.
        /// </summary>
        public double MontTotEgresPeriodo;
        public double PartPropDelFideicom;
        public double PropDelMontTot;

        public IntegracEgresos setIntegracEgresos(IntegracEgresos IntegracEgresos)
        {
            return this.IntegracIngresos = IntegracEgresos;
        }

        public IntegracEgresos getIntegracEgresos()
        {
            return this.IntegracIngresos;
        }

        public double setMontTotEgresPeriodo(double MontTotEgresPeriodo)
        {
            return this.MontTotEgresPeriodo = MontTotEgresPeriodo;
        }

        public double getMontTotEgresPeriodo()
        {
            return this.MontTotEgresPeriodo;
        }

        public double setPartPropDelFideicom(double PartPropDelFideicom)
        {
            return this.PartPropDelFideicom = PartPropDelFideicom;
        }

        public double getPartPropDelFideicom()
        {
            return this.PartPropDelFideicom;
        }

        public double setPropDelMontTot(double PropDelMontTot)
        {
            return this.PropDelMontTot = PropDelMontTot;
        }

        public double getPropDelMontTot()
        {
            return this.PropDelMontTot;
        }
    }
}
