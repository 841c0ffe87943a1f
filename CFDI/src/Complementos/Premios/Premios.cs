/*
 * Holds the Premios values: version and EntidadFederativa strings plus three double totals, with
 * setters that return the stored value and getters that read it.
 */
namespace CFDI.src.Complementos.Premios
{
    public class Premios
    {
        public string version;
        public string EntidadFederativa;
        /// <summary>
        /// MontTotPago is not computed from the other two amounts; all three are set separately, so
        /// for example 100, 60 and 40 add up only if the caller sets them that way.
        /// </summary>
        public double MontTotPago;
        public double MontTotPagoGrav;
        public double MontTotPagoExent;

        public string setVersion(string version)
        {
            return this.version = version;
        }

        public string getVersion()
        {
            return this.version;
        }

        /// <summary>
        /// Unlike most setters in these classes, the parameter here is named entidad, so the field
        /// is written without any name clash.
        /// </summary>
        public string setEntidadFederativa(string entidad)
        {
            return this.EntidadFederativa = entidad;
        }

        public string getEntidadFederativa()
        {
            return this.EntidadFederativa;
        }

        public double setMontTotPago(double MontTotPago)
        {
            return this.MontTotPago = MontTotPago;
        }

        public double getMontTotPago()
        {
            return this.MontTotPago;
        }

        public double setMontTotPagoGrav(double MontTotPagoGrav)
        {
            return this.MontTotPagoGrav = MontTotPagoGrav;
        }

        public double getMontTotPagoGrav()
        {
            return this.MontTotPagoGrav;
        }

        public double setMontTotPagoExent(double MontTotPagoExent)
        {
            return this.MontTotPagoExent = MontTotPagoExent;
        }

        public double getMontTotPagoExent()
        {
            return this.MontTotPagoExent;
        }
    }
}
