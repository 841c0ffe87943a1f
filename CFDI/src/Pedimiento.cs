using System;
using CFDI.src.Utils;

namespace CFDI.src
{
	public class Pedimiento
	{
		private string _numero;
		private DateTime _Fecha;
		private string _aduana;

		/// <summary>
		/// Inicializa el pedimiento
		/// </summary>
		/// <param name="numeroPedimiento"> numero del pedimiento </param>
		/// <param name="fecha"> fecha del pedimiento </param>
		public Pedimiento(string numeroPedimiento, DateTime fecha)
		{
			// Each setter stores the field itself and returns the value.
			this._numero = this.setNumeroPedimiento(numeroPedimiento);
			this._Fecha = this.setFecha(fecha);
		}

		/// <summary>
		/// Escribe el pedimiento
		/// </summary>
		/// <param name="numeroPedimiento"> numero pedimiento </param>
		/// <returns> String numero pedimiento </returns>
		public string setNumeroPedimiento(string numeroPedimiento)
		{
			// The number is stored only after both checks return, so the required check runs
			// before the format check.
			CFDIUtils.isRequered(numeroPedimiento);
			CFDIUtils.isValidNumeroPedimiento(numeroPedimiento);
			this._numero = numeroPedimiento;
			return numeroPedimiento;
		}

		/// <summary>
		/// Se obtiene el pedimiento
		/// </summary>
		/// <returns> String pedimiento </returns>
		public string getNumeroPedimiento()
		{
			return CFDIUtils.cleanInput(this._numero);
		}

		public DateTime setFecha(DateTime fechaPedimiento)
		{
			this._Fecha = fechaPedimiento;
			return this._Fecha;
		}

		public DateTime getFecha()
		{
			return this._Fecha;
		}

		/// <summary>
		/// Unlike the number, the customs office is stored without any check.
		/// </summary>
		public void setAduana(string aduanna)
		{
			this._aduana = aduanna;
		}

		public string getAduana()
		{
			return CFDIUtils.cleanInput(this._aduana);
		}

		/// <summary>
		/// Equal only when number, date and customs office all match as stored, before cleanInput,
		/// which the getters apply.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			var o = obj as Pedimiento;
			if (o != null)
				if (this._numero == o._numero && this._Fecha == o._Fecha && this._aduana == o._aduana)
					return true;
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hash = this._numero == null ? 0 : this._numero.GetHashCode();
				hash = hash * 31 + this._Fecha.GetHashCode();
				return hash * 31 + (this._aduana == null ? 0 : this._aduana.GetHashCode());
			}
		}
	}
}
