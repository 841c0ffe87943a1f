/*
 * Holds three tax amounts. Each setter first passes its value to CFDIUtils.isMayorACero and then
 * stores it.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Pagos
{
	public class ImporteImpuestos
	{
		/// <summary>
		/// Fields start at 0 until set, and the getters return them unchanged.
		/// </summary>
		private double impuestoSaldoAnterior;
		private double impuestoPagado;
		private double impuestoSaldoInsoluto;


		public void setImpuestoSaldoAnterior(double impuestoSaldoAnterior)
		{
			// The assignment below runs only if this call returns normally.
			CFDIUtils.isMayorACero(impuestoSaldoAnterior);

			this.impuestoSaldoAnterior = impuestoSaldoAnterior;
		}


		public double getImpuestoSaldoAnterior()
		{
			return impuestoSaldoAnterior;
		}


		public void setImpuestoPagado(double impuestoPagado)
		{
			CFDIUtils.isMayorACero(impuestoPagado);

			this.impuestoPagado = impuestoPagado;
		}


		public double getImpuestoPagado()
		{
			return impuestoPagado;
		}


		public void setImpuestoSaldoInsoluto(double impuestoSaldoInsoluto)
		{
			CFDIUtils.isMayorACero(impuestoSaldoInsoluto);

			this.impuestoSaldoInsoluto = impuestoSaldoInsoluto;
		}


		public double getImpuestoSaldoInsoluto()
		{
			return impuestoSaldoInsoluto;
		}
	}
}
