/*
 * Holds a single double, ProporcionRem, which defaults to 0, with a setter that returns the stored
 * value and a matching getter.
 */
namespace CFDI.src.Complementos.Dividendos
{
    public class Remanente
    {
        public double ProporcionRem;

        public double setProporcionRem(double ProporcionRem)
        {
            return this.ProporcionRem = ProporcionRem;
        }

        public double getProporcionRem()
        {
            return this.ProporcionRem;
        }
    }
}
