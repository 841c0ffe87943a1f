/*
 * Holds one Destinatario address as ten strings, each with a setter that returns the stored value
 * and a plain getter.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Comercio_Exterior
{
	public class Domicilio
	{
		/// <summary>
		/// All fields start null, and nothing validates them, so empty or malformed values pass
		/// through unchanged.
		/// </summary>
		private string calle;
		private string numeroExterior;
		private string numeroInterior;
		private string colonia;
		private string localidad;
		private string referencia;
		private string municipio;
		private string estado;
		/// <summary>
		/// pais and estado are plain strings, and nothing in this class restricts them to a code
		/// list.
		/// </summary>
		private string pais;
		private string codigoPostal;


		/// <summary>
		/// setCalle("Reforma") stores and returns "Reforma". A later call overwrites it, since each
		/// field keeps only one value.
		/// </summary>
		public string setCalle(string calle)
		{
			return this.calle = calle;
		}


		public string getCalle()
		{
			return this.calle;
		}


		public string setNumeroExterior(string numeroExterior)
		{
			return this.numeroExterior = numeroExterior;
		}


		public string getNumeroExterior()
		{
			return numeroExterior;
		}


		public string setNumeroInterior(string numeroInterior)
		{
			return this.numeroInterior = numeroInterior;
		}


		public string getNumeroInterior()
		{
			return numeroInterior;
		}


		public string setColonia(string colonia)
		{
			return this.colonia = colonia;
		}


		public string getColonia()
		{
			return colonia;
		}


		public string setLocalidad(string localidad)
		{
			return this.localidad = localidad;
		}


		public string getLocalidad()
		{
			return localidad;
		}


		public string setReferencia(string referencia)
		{
			return this.referencia = referencia;
		}


		public string getReferencia()
		{
			return referencia;
		}


		public string setMunicipio(string municipio)
		{
			return this.municipio = municipio;
		}


		public string getMunicipio()
		{
			return municipio;
		}


		public string setEstado(string estado)
		{
			return this.estado = estado;
		}


		public string getEstado()
		{
			return estado;
		}


		public string setPais(string pais)
		{
			return this.pais = pais;
		}


		public string getPais()
		{
			return pais;
		}


		/// <summary>
		/// Kept as a string, so a code such as 01000 keeps its leading zero.
		/// </summary>
		public string setCodigoPostal(string codigoPostal)
		{
			return this.codigoPostal = codigoPostal;
		}


		public string getCodigoPostal()
		{
			// Returns null if setCodigoPostal was never called.
			return codigoPostal;
		}
	}
}
