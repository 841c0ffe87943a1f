/*
 * Represents one tax line tied to a Concepto: tax type, factor type, rate, base and amount. The
 * amount can be computed from the stored rate and base. A base can be derived from the linked
 * concept's amount minus its discount, which needs the constructor that takes a Concepto. Equality
 * compares type, rate, factor, amount and concept, and otherwise falls back to reference equality.
 */
using CFDI.src.Utils;

namespace CFDI.src
{
    public class Impuesto
    {
        private Concepto concepto;
        private int idConcepto;
		
        private string tipoImpuesto = "";
        private double tasaCouta = 0;
        private string tipoFactor = "";
        private double importe = 0;
	private double ibase = 0;
		
        public string idImpuesto
        {
            get;
            set;
        }
        public string uuid
        {
            get;
            set;
        }

        public Impuesto(string tipoImpuesto, Concepto concepto, double tasa = 0)
        {
            // The setter stores the field, while this assignment goes to the parameter that
            // shadows it.
            tipoImpuesto = setTipoImpuestos(tipoImpuesto);
            this.concepto = concepto;
            // The rate is stored directly, skipping the check that setTasaCouta applies in the
            // other constructor.
            this.tasaCouta = tasa;
        }

        public Impuesto(string tipo, double tasa = 0)
        {
            tipoImpuesto = setTipoImpuestos(tipo);
            tasaCouta = setTasaCouta(tasa);
        }

        public double calcularImporte()
        {
            
            // Multiplies the converted rate by the converted base and converts the product; for
            // example, rate 0.16 and base 100 give 16. The result is not stored in importe.
            return CFDIUtils.convertDoubleGlobalizationUSD(getTasaCouta() * getBase());
        }
		
		public double calcularImporteBase()
        {            
            // Only the first constructor sets concept, so an instance built with the other
            // constructor has it null here.
            return concepto.calcularImporte() - concepto.getDescuento();
        }

        public string setTipoImpuestos(string tipoImpuesto)
        {
            if (!string.IsNullOrWhiteSpace(tipoImpuesto))
            {
                CFDIUtils.isRequered(tipoImpuesto);
            }

            this.tipoImpuesto = tipoImpuesto;
            return tipoImpuesto;
        }

        public string getTipoImpuesto()
        {
            return CFDIUtils.cleanInput(this.tipoImpuesto);
        }

        public double setTasaCouta(double tasa)
        {
            CFDIUtils.isMayorACero(tasa);
            tasaCouta = tasa;
            return tasa;
        }

        public double getTasaCouta()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(tasaCouta);
        }

        public string setTipoFactor(string tipoFactor)
        {
            if (!string.IsNullOrWhiteSpace(tipoFactor))
            {
                CFDIUtils.isRequered(tipoFactor);
            }

            this.tipoFactor = tipoFactor;
            return tipoFactor;
        }

        public string getTipoFactor()
        {
            return CFDIUtils.cleanInput(this.tipoFactor);
        }

        public double setImporte(double importe)
        {
            // Zero and negative amounts skip the check and are stored as given.
            if (importe > 0)
            {
                CFDIUtils.isMayorACero(importe);
            }
            this.importe = importe;
            
            return importe;
        }

        public double getImporte()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(importe);
        }

        public Concepto getConcepto()
        {
            return concepto;
        }

        public double setBase(double ibase)
        {
            // Zero and negative bases are stored without the check, which receives the base as a
            // string.
            if(ibase > 0){
                CFDIUtils.isRequered(System.Convert.ToString(ibase));
            }
            
            this.ibase = ibase;
            return ibase;
        }

        public double getBase()
        {
            return CFDIUtils.convertDoubleGlobalizationUSD(ibase);
        }

        public void setIDConcepto(int idConcepto)
        {
            this.idConcepto = idConcepto;
        }

        public int getIDConcepto()
        {
            return idConcepto;
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) {
                return false;
            }
            Impuesto other = obj as Impuesto;
            if (other != null && this.tipoImpuesto == other.tipoImpuesto &&
                this.tasaCouta == other.tasaCouta && 
                this.tipoFactor == other.tipoFactor && this.importe == other.importe &&
                this.concepto == other.concepto) {
                return true;
            }

            // For an object of the same type that differs in any compared field, the result is
            // object reference equality; base, idConcepto, idImpuesto and uuid play no part in the
            // comparison.
            return base.Equals(obj);
        }
    }
}
