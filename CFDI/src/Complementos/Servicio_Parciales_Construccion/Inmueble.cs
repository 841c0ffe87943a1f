/*
 * Holds a property's address for the construction-services complement as ten strings, with setters
 * that return the stored value and plain getters. ServicioParcialesConstruccion keeps one instance
 * of this class.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Servicio_Parciales_Construccion
{
    public class Inmueble
    {
        /// <summary>
        /// Fields start null, and the setters neither trim nor validate, so the getters return
        /// exactly what was given, including empty strings.
        /// </summary>
        private string calle;
        private string numeroExterior;
        private string numeroInterior;
		/// <summary>
		/// The field set matches the address fields of Domicilio and ComercioEmisor, but the
		/// classes share no base type, so each must be filled on its own.
		/// </summary>
		private string colonia;
		private string localidad;
		private string referencia;
		private string municipio;
		private string estado;
		private string pais;
		private string codigoPostal;


        /// <summary>
        /// Like each setter here, it returns its argument: var c = setCalle("Norte") leaves both c
        /// and the field equal to "Norte".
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
            return this.numeroExterior;
        }


        public string setNumeroInterior(string numeroInterior)
        {
            return this.numeroInterior = numeroInterior;
        }


        public string getNumeroInterior()
        {
            return this.numeroInterior;
        }


        public string setColonia(string colonia)
        {
            return this.colonia = colonia;
        }


        public string getColonia()
        {
            return this.colonia;
        }


        public string setLocalidad(string localidad)
        {
            return this.localidad = localidad;
        }


        public string getLocalidad()
        {
            return this.localidad;
        }


        public string setReferencia(string referencia)
        {
            return this.referencia = referencia;
        }


        public string getReferencia()
        {
            return this.referencia;
        }


        public string setMunicipio(string municipio)
        {
            return this.municipio = municipio;
        }


        public string getMunicipio()
        {
            return this.municipio;
        }


        public string setEstado(string estado)
        {
            return this.estado = estado;
        }


        public string getEstado()
        {
            return this.estado;
        }


        public string setPais(string pais)
        {
            return this.pais = pais;
        }


        public string getPais()
        {
            return this.pais;
        }


        /// <summary>
        /// String storage keeps the leading zeros of a postal code, which a numeric type would
        /// drop.
        /// </summary>
        public string setCodigoPostal(string codigoPostal)
        {
            return this.codigoPostal = codigoPostal;
        }


        /// <summary>
        /// Returns null if setCodigoPostal was never called.
        /// </summary>
        public string getCodigoPostal()
        {
            return this.codigoPostal;
        }
    }
}
