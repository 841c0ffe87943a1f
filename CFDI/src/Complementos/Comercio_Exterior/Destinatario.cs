/*
 * Holds one recipient's numeroRegIdTrib and nombre plus a list of Domicilio addresses. The
 * constructor creates the list empty, so addDomicilio works without a prior setDomicilio.
 */
using CFDI.src.Utils;
using System.Collections.Generic;

namespace CFDI.src.Complementos.Comercio_Exterior
{
	public class Destinatario
	{
		private string numeroRegIdTrib;
		private string nombre;
		private List<Domicilio> listaDomicilio;


		public Destinatario()
		{
			this.listaDomicilio = new List<Domicilio>();
		}


		public string setNumeroRegIdTrib(string numeroRegIdTrib)
		{
			return this.numeroRegIdTrib = numeroRegIdTrib;
		}


		public string getNumeroRegIdTrib()
		{
			return numeroRegIdTrib;
		}


		public string setNombre(string nombre)
		{
			return this.nombre = nombre;
		}


		public string getNombre()
		{
			return nombre;
		}


		/// <summary>
		/// Swaps in the caller's list, and getDomicilio then returns that same instance. A null
		/// here makes addDomicilio throw.
		/// </summary>
		public void setDomicilio(List<Domicilio> listaDomicilio)
		{
			this.listaDomicilio = listaDomicilio;
		}


		public List<Domicilio> getDomicilio()
		{
			return listaDomicilio;
		}


		public void addDomicilio(Domicilio domicilio)
		{
			listaDomicilio.Add(domicilio);
		}
	}
}
