/*
 * Holds a retained tax's ImpuestoP and ImporteP, which default to an empty string and 0.00.
 */
namespace CFDI.src.Complementos.Pagos
{
	public class RetencionP
	{
		/// <summary>
		/// Public, so these fields can also be written without the setters.
		/// </summary>
		public string ImpuestoP = "";
		public double ImporteP = 0.00;


		public void setImporteP(double importe)
		{
			this.ImporteP = importe;
		}


		public void setImpuestP(string impuesto)
		{
			this.ImpuestoP = impuesto;
		}


		public double getImporteP()
		{
			return ImporteP;
		}


		public string getImpuestoP()
		{
			return ImpuestoP;
		}
	}
}
