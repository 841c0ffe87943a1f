/*
 * Holds one TrasladoP entry of ImpuestosP: BaseP, ImpuestoP, TipoFactorP, TasaOCuotaP and
 * ImporteP, as public fields that default to 0.00 or an empty string.
 */
namespace CFDI.src.Complementos.Pagos
{
    public class TrasladoP
    {
        public double BaseP = 0.00;
        public string ImpuestoP = "";
        public string TipoFactorP = "";
        public double TasaOCuotaP = 0.00;
        /// <summary>
        /// ImporteP is not computed from BaseP and TasaOCuotaP. With a base of 100.00 and a rate of
        /// 0.16, ImporteP stays 0.00 until setImporteP(16.00) is called.
        /// </summary>
        public double ImporteP = 0.00;


        public void setBaseP(double baseP)
        {
            this.BaseP = baseP;
        }


        public void setImpuestoP(string impuesto)
        {
            this.ImpuestoP = impuesto;
        }


        /// <summary>
        /// Writes the same TipoFactorP field as setTipoFactorP, so either call works and the later
        /// one wins.
        /// </summary>
        public void setTipoFactorDR(string tipoFactorP)
        {
            this.TipoFactorP = tipoFactorP;
        }


        public void setTasaOCuotaP(double tasa)
        {
            this.TasaOCuotaP = tasa;
        }


        public void setTipoFactorP(string tipoFactor)
        {
            this.TipoFactorP = tipoFactor;
        }


        public void setImporteP(double importe)
        {
            this.ImporteP = importe;
        }


        public double getBaseP()
        {
            return BaseP;
        }


        public string getImpuestoP()
        {
            return ImpuestoP;
        }


        public string getTipoFactorP()
        {
            return TipoFactorP;
        }


        public double getTasaOCuotaP()
        {
            return TasaOCuotaP;
        }


        public double getImporteP()
        {
            return ImporteP;
        }
    }
}
