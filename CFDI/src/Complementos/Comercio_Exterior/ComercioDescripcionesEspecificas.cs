/*
 * Holds four strings (marca, modelo, subModelo, numeroSerie) for one entry of a Mercancia's
 * description list. Each setter returns the value it stored, so a call can also feed an
 * expression.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Comercio_Exterior
{
	public class ComercioDescripcionesEspecificas
	{
		/// <summary>
		/// All four start null until set.
		/// </summary>
		private string marca;
		private string modelo;
		private string subModelo;
		private string numeroSerie;


		public string setMarca(string marca)
		{
			return this.marca = marca;
		}


		public string getMarca()
		{
			return this.marca;
		}


		public string setModelo(string modelo)
		{
			return this.modelo = modelo;
		}


		public string getModelo()
		{
			return this.modelo;
		}


		public string setSubModelo(string subModelo)
		{
			return this.subModelo = subModelo;
		}


		public string getSubModelo()
		{
			return this.subModelo;
		}


		public string setNumeroSerie(string numeroSerie)
		{
			return this.numeroSerie = numeroSerie;
		}


		public string getNumeroSerie()
		{
			return numeroSerie;
		}
	}
}
