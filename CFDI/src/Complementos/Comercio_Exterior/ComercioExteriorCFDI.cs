/*
 * Root object of the foreign-trade complement: scalar header values, an emisor and a receptor, and
 * lists of Mercancia, Propietario and Destinatario. The constructor creates the three lists empty,
 * so the add methods can be called right away, while emisor and receptor stay null until set. The
 * list getters hand back the live list, not a copy, so changes made through them show up in this
 * object.
 */
using CFDI.src.Utils;
using System.Collections.Generic;

namespace CFDI.src.Complementos.Comercio_Exterior
{
	public class ComercioExteriorCFDI
	{
		/// <summary>
		/// The string header fields start null and the two doubles start at 0, so an unset value
		/// reads the same as a real zero.
		/// </summary>
		private string version;
		private string motivoTraslado;
		private string tipoOperacion;
		private string claveDePedimento;
		private string certificadoOrigen;
		private string numeroCertificadoOrigen;
		private string numeroExportadorConfiable;
		private string incoterm;
		private string subdivision;
        private string observaciones;
		/// <summary>
		/// Nothing ties totalUSD to the Mercancia values. For two goods of 50.00 valorDolares each,
		/// totalUSD stays at whatever was last set until setTotalUSD(100.00) is called.
		/// </summary>
		private double tipoCambioUSD;
		private double totalUSD;

        private List<Mercancia> listaMercancia;
        private List<Propietario> listaPropietario;
        /// <summary>
        /// Unlike the other two lists, this one is public, so callers can reach it directly and
        /// bypass getDestinatario and setDestinatario.
        /// </summary>
        public List<Destinatario> listaDestinatario;

		/// <summary>
		/// Public as well; getEmisor and setEmisor read and write this same field.
		/// </summary>
		public ComercioEmisor emisor;
		public ComercioReceptor receptor;


        public ComercioExteriorCFDI()
        {
            this.listaMercancia = new List<Mercancia>();
            this.listaPropietario = new List<Propietario>();
            this.listaDestinatario = new List<Destinatario>();
        }
		public string setVersion(string version) {
			return this.version = version;
		}


		public string getVersion() {
			return version;
		}


		public string setMotivoTraslado(string motivoTraslado) {
			return this.motivoTraslado = motivoTraslado;
		}


		public string getMotivoTraslado() {
			return motivoTraslado;
		}


		public string setTipoOperacion(string tipoOperacion) {
			return this.tipoOperacion = tipoOperacion;
		}


		public string getTipoOperacion() {
			return tipoOperacion;
		}


		public string setClaveDePedimento(string claveDePedimento) {
			return this.claveDePedimento = claveDePedimento;
		}


		public string getClaveDePedimento() {
			return claveDePedimento;
		}


		public string setCertificadoOrigen(string certificadoOrigen) {
			return this.certificadoOrigen = certificadoOrigen;
		}


		public string getCertificadoOrigen() {
			return certificadoOrigen;
		}


		public string setNumeroCertificadoOrigen(string numeroCertificadoOrigen) {
			return this.numeroCertificadoOrigen = numeroCertificadoOrigen;
		}


		public string getNumeroCertificadoOrigen() {
			return numeroCertificadoOrigen;
		}


		public string setNumeroExportadorConfiable(string numeroExportadorConfiable) {
			return this.numeroExportadorConfiable = numeroExportadorConfiable;
		}


		public string getNumeroExportadorConfiable() {
			return numeroExportadorConfiable;
		}


		public string setIncoterm(string incoterm) {
			return this.incoterm = incoterm;
		}


		public string getIncoterm() {
			return incoterm;
		}


		public string setSubdivision(string subdivision) {
			return this.subdivision = subdivision;
		}


		public string getSubdivision() {
			return subdivision;
		}


		public string setObservaciones(string observaciones) {
			return this.observaciones = observaciones;
		}


		public string getObservaciones() {
			return observaciones;
		}


		public double setTipoCambioUSD(double tipoCambioUSD) {
			return this.tipoCambioUSD = tipoCambioUSD;
		}


		public double getTipoCambioUSD() {
			return tipoCambioUSD;
		}


		public double setTotalUSD(double totalUSD) {
			return this.totalUSD = totalUSD;
		}


		public double getTotalUSD() {
			return totalUSD;
		}


		public ComercioEmisor getEmisor() {
			return emisor;
		}


		public void setEmisor(ComercioEmisor emisor) {
			this.emisor = emisor;
		}


		public ComercioReceptor getReceptor() {
			return receptor;
		}


		public void setReceptor(ComercioReceptor receptor) {
			this.receptor = receptor;
		}


		public List<Destinatario> getDestinatario() {
            return listaDestinatario;
		}


		/// <summary>
		/// Replaces the list reference. Passing null makes a later addDestinatario throw
		/// NullReferenceException.
		/// </summary>
		public void setDestinatario(List<Destinatario> destinatario) {
			this.listaDestinatario = destinatario;
		}


		public void addDestinatario(Destinatario destinatario) {
			listaDestinatario.Add(destinatario);
		}


		public List<Propietario> getPropietario() {
			return listaPropietario;
		}


		public void setPropietario(List<Propietario> listaPropietario) {
			this.listaPropietario = listaPropietario;
		}


		public void addPropietario(Propietario propietario) {
			listaPropietario.Add(propietario);
		}


		/// <summary>
		/// Appends without a null check, so a null Mercancia is kept as an entry.
		/// </summary>
		public void addMercancia(Mercancia mercancia) {
			this.listaMercancia.Add(mercancia);
		}


		public void setMercancia(List<Mercancia> listaMercancia) {
			this.listaMercancia = listaMercancia;
		}


		/// <summary>
		/// Returns the same list that addMercancia appends to, or whatever list setMercancia last
		/// stored.
		/// </summary>
		public List<Mercancia> getMercancia() {
			return listaMercancia;
		}

	}
}
