/*
 * Holds the inflow section of a non-business trust complement, a breakdown object plus three
 * amounts; each set/get method pair reads and writes the matching auto-property, so both access
 * styles see the same value.
 */
namespace CFDI.src.Complementos.FideicomisoNoEmpresarial
{
    /// <summary>
    /// Trust inflows section: breakdown, period total and proportions.
    /// </summary>
    public class IngresosOEntradas
    {
        /// <summary>
        /// Stays null until set, unlike objects built at construction.
        /// </summary>
        public IntegracIngresos IntegracIngresos { get; set; }
        /// <summary>
        /// Amounts default to 0 until set, and nothing here checks their sign or range.
        /// </summary>
        public double MontTotEntradasPeriodo { get; set; }
        public double PartPropAcumDelFideicom { get; set; }
        public double PropDelMontTot { get; set; }

        public IntegracIngresos setIntegracIngresos(IntegracIngresos IntegracIngresos)
        {
            return this.IntegracIngresos = IntegracIngresos;
        }

        public IntegracIngresos getIntegracIngresos()
        {
            return this.IntegracIngresos;
        }

        /// <summary>
        /// Each setter returns the value it just stored, so setMontTotEntradasPeriodo(5.0) yields
        /// 5.0 and can sit inside an expression or assignment.
        /// </summary>
        public double setMontTotEntradasPeriodo(double MontTotEntradasPeriodo)
        {
            return this.MontTotEntradasPeriodo = MontTotEntradasPeriodo;
        }

        public double getMontTotEntradasPeriodo()
        {
            return this.MontTotEntradasPeriodo;
        }

        public double setPartPropAcumDelFideicom(double PartPropAcumDelFideicom)
        {
            return this.PartPropAcumDelFideicom = PartPropAcumDelFideicom;
        }

        public double getPartPropAcumDelFideicom()
        {
            return this.PartPropAcumDelFideicom;
        }

        public double setPropDelMontTot(double PropDelMontTot)
        {
            return this.PropDelMontTot = PropDelMontTot;
        }

        /// <summary>
        /// Reads the same property that setPropDelMontTot writes.
        /// </summary>
        public double getPropDelMontTot()
        {
            return this.PropDelMontTot;
        }
    }
}
