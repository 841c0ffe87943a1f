/*
 * Holds one set of DR tax values as public fields with setters and getters. The fields start at
 * 0.00 or an empty string, so an unset entry reads as zeros and blanks rather than null.
 */
namespace CFDI.src.Complementos.Pagos
{
	public class ImpuestosDR
	{
		/// <summary>
		/// Public fields can be written directly, bypassing the setters, which add no checks in any
		/// case.
		/// </summary>
		public double BaseDR = 0.00;
		public string ImpuestoDR = "";
		public string TipoFactorDR = "";
		public double TasaOCuotaDR = 0.00;
		public double ImporteDR = 0.00;


		public void setBaseDR(double baseDR)
		{
			this.BaseDR = baseDR;
		}


		public void setImpuestoDR(string impuesto)
		{
			this.ImpuestoDR = impuesto;
		}


		public void setTipoFactorDR(string tipoFactorDR)
		{
			this.TipoFactorDR = tipoFactorDR;
		}


		public void setTasaOCuotaDR(double tasa)
		{
			this.TasaOCuotaDR = tasa;
		}


		public void setImporteDR(double importe)
		{
			this.ImporteDR = importe;
		}


		public double getBaseDR()
		{
			return BaseDR;
		}


		public string getImpuestoDR()
		{
			return ImpuestoDR;
		}


		public string getTipoFactorDR()
		{
			return TipoFactorDR;
		}


		public double getTasaOCuotaDR()
		{
			return TasaOCuotaDR;
		}


		public double getImporteDR()
		{
			return ImporteDR;
		}
	}
}
