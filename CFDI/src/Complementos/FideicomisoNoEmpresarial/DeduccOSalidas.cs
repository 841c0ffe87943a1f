namespace CFDI.src.Complementos.FideicomisoNoEmpresarial
{
    /// <summary>
    /// Trust outflows section: outflow breakdown, period total and proportions.
    /// </summary>
    public class DeduccOSalidas
    {
        /// <summary>
        /// The field's name says income although its type is the outflow breakdown; the accessors
        /// below read and write this same field.
        /// </summary>
        public IntegracEgresos IntegracIngresos;
        /// <summary>
        /// Amounts default to zero; the breakdown stays null until set.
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

        /// <summary>
        /// The parameter name is for inflows, but the value is stored as the outflow period total.
        /// </summary>
        public double setMontTotEgresPeriodo(double MontTotEntradasPeriodo)
        {
            return this.MontTotEgresPeriodo = MontTotEntradasPeriodo;
        }

        public double getMontTotEgresPeriodo()
        {
            return this.MontTotEgresPeriodo;
        }

        public double setPartPropDelFideicom(double PartPropAcumDelFideicom)
        {
            return this.PartPropDelFideicom = PartPropAcumDelFideicom;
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
