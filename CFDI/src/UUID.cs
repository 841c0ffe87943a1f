/*
 * Holds a UUID string that is passed to CFDIUtils.isValidUUID each time it is set, including from
 * the constructor, and returns it trimmed, as stored or in lower or upper case.
 */
using System;
using CFDI.src.Utils;

namespace CFDI.src
{
	public class UUID
	{
		private string valor;

		public UUID(string valor)
		{
			this.valor = this.setValor(valor);
		}

		public string setValor(string valor)
		{
			CFDIUtils.isValidUUID(valor);
			this.valor = valor;
			return valor;
		}

		public string getValor()
		{
			return this.valor.Trim();
		}

		public string getUUIDMinisculas()
		{
			return this.getValor().ToLower();
		}

		public string getUUIDMayusculas()
		{
			return this.getValor().ToUpper();
		}


		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			var o = obj as UUID;
			// The comparison uses the untrimmed stored strings and is case-sensitive, so values
			// differing only in spacing or letter case are not equal.
			if (o != null)
				if (this.valor == o.valor)
					return true;
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return this.valor != null ? this.valor.GetHashCode() : 0;
		}
	}
}
