/*
 * Describes one transport figure: six identifying strings held as public fields with matching
 * get/set methods, plus two private lists for addresses and transport parts. The constructor
 * starts both lists empty, so addDomicilio and addPartesTransporte work at once. The list set
 * methods instead adopt the caller's list object, and the getters return the live list.
 */
using System.Collections.Generic;
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteFiguraTransporteTiposFiguraCFDI
    {
        /// <summary>
        /// Public, so a direct write and setTipoFigura change the same value; the other string
        /// fields work the same way.
        /// </summary>
        public string TipoFigura;

        public string RFCFigura;

        public string NumLicencia;

        public string NombreFigura;

        public string NumRegIdTribFigura;

        public string ResidenciaFiscalFigura;

        /// <summary>
        /// Private, so outside code reaches the address list through setDomicilio, getDomicilio and
        /// addDomicilio.
        /// </summary>
        private List<CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI> ListaDomicilio;

        private List<CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI> ListaParteTransporte;

        public CartaPorteFiguraTransporteTiposFiguraCFDI() {
            this.ListaDomicilio = new List<CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI>();
            this.ListaParteTransporte = new List<CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI>();
        }

        


        /// <summary>
        /// Each setter returns the value it stored, which lets the call be used as an expression.
        /// </summary>
        public string setTipoFigura(string TipoFigura)
        {
            return this.TipoFigura = TipoFigura;
        }

        public string getTipoFigura() {
            return this.TipoFigura;
        }

        public string setRFCFigura(string RFCFigura) {
            return this.RFCFigura = RFCFigura;
        }

        public string getRFCFigura() {
            return this.RFCFigura;
        }

        public string setNumLicencia(string NumLicencia) {
            return this.NumLicencia = NumLicencia;
        }

        public string getNumLicencia() {
            return this.NumLicencia;
        }

        public string setNombreFigura(string NombreFigura) {
            return this.NombreFigura = NombreFigura;
        }

        public string getNombreFigura() {
            return this.NombreFigura;
        }


        public string setNumRegIdTribFigura(string NumRegIdTribFigura) {
            return this.NumRegIdTribFigura = NumRegIdTribFigura;
        }

        public string getNumRegIdTribFigura() {
            return this.NumRegIdTribFigura;
        }

        public string setResidenciaFiscalFigura(string ResidenciaFiscalFigura) {
            return this.ResidenciaFiscalFigura = ResidenciaFiscalFigura;
        }

        public string getResidenciaFiscalFigura() {
            return this.ResidenciaFiscalFigura;
        }

        /// <summary>
        /// Stores the given list itself. If null is passed, a later addDomicilio throws
        /// NullReferenceException instead of starting a new list.
        /// </summary>
        public void setDomicilio(List<CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI> listaDomicilio) {
            this.ListaDomicilio = listaDomicilio;
        }

        public List<CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI> getDomicilio() {
            return this.ListaDomicilio;
        }

        public void addDomicilio(CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI domicilio) {
            this.ListaDomicilio.Add(domicilio);
        }

        /// <summary>
        /// As with setDomicilio, the caller's list becomes the stored list, so items the caller
        /// adds to it afterwards appear here too.
        /// </summary>
        public void setPartesTransporte(List<CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI> listaPartesTransporte) {
            this.ListaParteTransporte = listaPartesTransporte;
        }
        
        public List<CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI> getPartesTransporte() {
            return this.ListaParteTransporte;
        }

        public void addPartesTransporte(CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI partesTransporte)
        {
 
            ListaParteTransporte.Add(partesTransporte);
        }
    }
}
