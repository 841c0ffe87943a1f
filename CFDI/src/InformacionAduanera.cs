using System;

namespace CFDI.src
{
	/// <summary>
	/// Customs data for one line item. Only numeroPedimiento is set by the constructor, with no
	/// format check; the other fields stay null or default(DateTime) until set.
	/// </summary>
	public class InformacionAduanera
	{
		private string numeroPedimiento;
		private string idConcepto;
		private DateTime fecha;
		private string aduana;
		public string uuid{ get; set; }

		public InformacionAduanera(string numeroPedimiento)
		{
			this.numeroPedimiento = numeroPedimiento;
		}

		/// <summary>
		/// @param numeroPedimiento
		///            the numeroPedimiento to set
		/// </summary>
		public void setNumeroPedimiento(string numeroPedimiento)
		{
			this.numeroPedimiento = numeroPedimiento;
		}

		/// <summary>
		/// @return the numeroPedimiento
		/// </summary>
		public string getNumeroPedimiento()
		{
			return numeroPedimiento;
		}

		/// <summary>
		/// @param idConcepto
		///            the idConcepto to set
		/// </summary>
		public void setIDConcepto(string idConcepto)
		{
			this.idConcepto = idConcepto;
		}

		/// <summary>
		/// @return the idConcepto
		/// </summary>
		public string getIDConcepto()
		{
			return idConcepto;
		}

		/// <summary>
		/// @param aduana
		///            the aduana to set
		/// </summary>
		public void setAduana(string aduana)
		{
			this.aduana = aduana;
		}

		/// <summary>
		/// @return the aduana
		/// </summary>
		public string getAduana()
		{
			return aduana;
		}

		/// <summary>
		/// @param fecha
		///            the fecha to set
		/// </summary>
		public void setFecha(DateTime fecha)
		{
			this.fecha = fecha;
		}

		/// <summary>
		/// @return the fecha
		/// </summary>
		public DateTime getFecha()
		{
			return fecha;
		}

		/// <summary>
		/// Equal when numeroPedimiento matches by string contents, and two nulls count as a match.
		/// Date, customs office, line item and uuid are ignored. Otherwise only the same instance
		/// is equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance.
			if (obj == null || GetType() != obj.GetType())
				return false;
			var o = obj as InformacionAduanera;
			if (o != null)
				if (this.numeroPedimiento == o.numeroPedimiento)
					return true;
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return numeroPedimiento == null ? 0 : numeroPedimiento.GetHashCode();
		}
	}
}
