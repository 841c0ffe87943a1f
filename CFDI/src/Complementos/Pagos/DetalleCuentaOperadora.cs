/*
 * Holds an RFC, a cuenta string and a ResidenciaFiscal value. The RFC and cuenta can come from the
 * optional constructor arguments or from the setters.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Pagos
{
	public class DetalleCuentaOperadora
	{
		private RFC rfc;
		private string cuenta;
		private ResidenciaFiscal nombreBancoExterior;


		public DetalleCuentaOperadora(RFC rfc = null, string cuenta = null)
		{
            this.rfc = rfc;
			this.cuenta = cuenta;
		}


		public void setRFC(RFC rfc)
		{
			this.rfc = rfc;
		}


		public RFC getRFC()
		{
			return this.rfc;
		}


		public void setCuenta(string cuenta)
		{
			this.cuenta = cuenta;
		}


		public string getCuenta()
		{
			// Returns the account passed through cleanInput, while the field keeps the raw value
			// given to the constructor or setCuenta.
			return cuenta.cleanInput();
		}


		public void setResidenciaFiscal(ResidenciaFiscal nombreBancoExterior)
		{
			this.nombreBancoExterior = nombreBancoExterior;
		}


		public ResidenciaFiscal getResidenciaFiscal()
		{
			return nombreBancoExterior;
		}
	}
}
