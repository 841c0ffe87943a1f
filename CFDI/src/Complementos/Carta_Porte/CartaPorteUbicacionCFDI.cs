/*
 * Describes one stop of a Carta Porte: eleven strings and one double held as public fields with
 * get/set pairs, plus a private list of addresses. The constructor starts the address list empty,
 * so addDomicilio works at once. setDomicilio adopts the caller's list object, and getDomicilio
 * returns the live list. Values are stored as given without checks, and each scalar setter returns
 * what it stored.
 */
using System.Collections.Generic;
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteUbicacionCFDI
    {

        public string TipoUbicacion;

        /// <summary>
        /// Stored as given with no uniqueness check, so two stops may share an IDUbicacion.
        /// </summary>
        public string IDUbicacion;

        public string RFCRemitenteDestinatario;

        public string NombreRemitenteDestinatario;

        public string NumRegIdTrib;

        public string ResidenciaFiscal;

        public string NumEstacion;

        public string NombreEstacion;

        public string NavegacionTrafico;

        /// <summary>
        /// A string, so no date parsing or time-zone handling happens; getFechaHoraSalidaLlegada
        /// returns the text that was passed in.
        /// </summary>
        public string FechaHoraSalidaLlegada;

        public string TipoEstacion;

        /// <summary>
        /// A double defaulting to 0. It is kept per stop, and this class does not add it into
        /// TotalDistRec of the object that holds the stop list.
        /// </summary>
        public double DistanciaRecorrida;

        /// <summary>
        /// Private, so outside code reaches the addresses through setDomicilio, getDomicilio and
        /// addDomicilio.
        /// </summary>
        private List<CartaPorteUbicacionDomicilioCFDI> ListaDomicilio;

        public CartaPorteUbicacionCFDI()
        {
            this.ListaDomicilio = new List<CartaPorteUbicacionDomicilioCFDI>();
        }


        public string setTipoUbicacion(string TipoUbicacion)
        {
            return this.TipoUbicacion = TipoUbicacion;
        }

        public string getTipoUbicacion() {
            return this.TipoUbicacion;
        }

        public string setIDUbicacion(string IDUbicacion) {
            return this.IDUbicacion = IDUbicacion;
        }

        public string getIDUbicacion() {
            return this.IDUbicacion;
        }

        public string setRFCRemitenteDestinatario(string RFCRemitenteDestinatario) {
            return this.RFCRemitenteDestinatario = RFCRemitenteDestinatario;
        }

        public string getRFCRemitenteDestinatario() {
            return this.RFCRemitenteDestinatario;
        }

        public string setNombreRemitenteDestinatario(string NombreRemitenteDestinatario) {
            return this.NombreRemitenteDestinatario = NombreRemitenteDestinatario;
        }

        public string getNombreRemitenteDestinatario() {
            return this.NombreRemitenteDestinatario;
        }

        public string setNumRegIdTrib(string NumRegIdTrib) {
            return this.NumRegIdTrib = NumRegIdTrib;
        }

        public string getNumRegIdTrib() {
            return this.NumRegIdTrib;
        }

        public string setResidenciaFiscal(string ResidenciaFiscal) {
            return this.ResidenciaFiscal = ResidenciaFiscal;
        }

        public string getResidenciaFiscal() {
            return this.ResidenciaFiscal;
        }

        public string setNumEstacion(string NumEstacion) {
            return this.NumEstacion = NumEstacion;
        }

        public string getNumEstacion() {
            return this.NumEstacion;
        }

        public string setNombreEstacion(string NombreEstacion) {
            return this.NombreEstacion = NombreEstacion;
        }

        public string getNombreEstacion() {
            return this.NombreEstacion;
        }

        public string setNavegacionTrafico(string NavegacionTrafico) {
            return this.NavegacionTrafico = NavegacionTrafico;
        }

        public string getNavegacionTrafico() {
            return this.NavegacionTrafico;
        }

        public string setFechaHoraSalidaLlegada(string FechaHoraSalidaLlegada) {
            return this.FechaHoraSalidaLlegada = FechaHoraSalidaLlegada;
        }

        public string getFechaHoraSalidaLlegada() {
            return this.FechaHoraSalidaLlegada;
        }

        public string setTipoEstacion(string TipoEstacion) {
            return this.TipoEstacion = TipoEstacion;
        }

        public string getTipoEstacion() {
            return this.TipoEstacion;
        }

        public double setDistanciaRecorrida(double DistanciaRecorrida) {
            return this.DistanciaRecorrida = DistanciaRecorrida;
        }

        public double getDistanciaRecorrida() {
            return this.DistanciaRecorrida;
        }

        /// <summary>
        /// Stores the caller's list itself rather than a copy. Passing null makes a later
        /// addDomicilio throw NullReferenceException.
        /// </summary>
        public void setDomicilio(List<CartaPorteUbicacionDomicilioCFDI> listaDomicilio) {
            this.ListaDomicilio = listaDomicilio;
        }

        /// <summary>
        /// Returns the stored list, not a copy, so adding through the result changes this stop.
        /// </summary>
        public List<CartaPorteUbicacionDomicilioCFDI> getDomicilio() {
            return this.ListaDomicilio;
        }

        /// <summary>
        /// Appends in call order with no limit or duplicate check.
        /// </summary>
        public void addDomicilio(CartaPorteUbicacionDomicilioCFDI domicilio) {
            this.ListaDomicilio.Add(domicilio);
        }
    }
}
