/*
 * Holds one postal address for a stop as ten private string fields, each behind a get/set pair
 * whose setter returns the stored value. Each field starts null and stays null until set, and no
 * value is checked or trimmed. The fields match the address class used for transport figures, but
 * the two are separate types and one cannot be passed where the other is expected.
 */
using System.Web;

namespace CFDI.src.Complementos.Carta_Porte
{
    public class CartaPorteUbicacionDomicilioCFDI
    {
        /// <summary>
        /// Private, so outside code changes it only through setCalle and reads it through getCalle.
        /// </summary>
        private string calle;

        private string numeroExterior;

        private string numeroInterior;

        private string colonia;

        private string localidad;

        private string referencia;

        private string municipio;

        private string estado;

        private string pais;

        /// <summary>
        /// Kept as text, so leading zeros survive and no format check applies.
        /// </summary>
        private string codigoPostal;


        public string setCalle(string calle)
        {
            return this.calle = calle;
        }

        public string getCalle()
        {
            return this.calle;
        }

        public string setNumeroExterior(string numeroExterior) {
            return this.numeroExterior = numeroExterior;
        }

        public string getNumeroExterior() {
            return this.numeroExterior;
        }

        public string setNumeroInterior(string numeroInterior)
        {
            return this.numeroInterior = numeroInterior;
        }

        public string getNumeroInterior() {
            return this.numeroInterior;
        }

        public string setColonia(string colonia) {
            return this.colonia = colonia;
        }

        public string getColonia() {
            return this.colonia;
        }

        public string setLocalidad(string localidad) {
            return this.localidad = localidad;
        }

        public string getLocalidad() {
            return this.localidad;
        }

        public string setReferencia(string referencia)
        {
            return this.referencia = referencia;
        }

        public string getReferencia() {
            return this.referencia;
        }

        public string setMunicipio(string municipio) {
            return this.municipio = municipio;
        }

        public string getMunicipio() {
            return this.municipio;
        }

        public string setEstado(string estado)
        {
            return this.estado = estado;
        }

        public string getEstado() {
            return this.estado;
        }

        public string setPais(string pais) {
            return this.pais = pais;
        }

        public string getPais() {
            return this.pais;
        }

        public string setCodigoPostal(string codigoPostal) {
            return this.codigoPostal = codigoPostal;
        }

        public string getCodigoPostal() {
            return this.codigoPostal;
        }
        /// <summary>
        /// No field gets a default here, so a new address has every field null until its setter is
        /// called.
        /// </summary>
        public CartaPorteUbicacionDomicilioCFDI() { }
    }
}
