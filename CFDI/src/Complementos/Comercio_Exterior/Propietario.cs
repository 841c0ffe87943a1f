/*
 * Holds an owner's numeroRegIdTrib and residenciaFiscal strings, which ComercioExteriorCFDI
 * collects through addPropietario. Both start null, and each setter returns what it stored.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Comercio_Exterior
{
    public class Propietario
    {
        private string numeroRegIdTrib;
        private string residenciaFiscal;


        /// <summary>
        /// No check ties the two values together, so either can be set alone.
        /// </summary>
        public string setNumeroRegIdTrib(string numeroRegIdTrib)
        {
            return this.numeroRegIdTrib = numeroRegIdTrib;
        }


        public string getNumeroRegIdTrib()
        {
            return numeroRegIdTrib;
        }


        public string setResidenciaFiscal(string residenciaFiscal)
        {
            return this.residenciaFiscal = residenciaFiscal;
        }


        public string getResidenciaFiscal()
        {
            return residenciaFiscal;
        }
    }
}
