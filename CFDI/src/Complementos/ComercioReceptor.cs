/*
 * Stores eleven string values, one per private field, each reached through a matching set/get
 * method pair with no other logic between them. Every setter assigns its argument and returns that
 * same value, so a call can sit inside a larger expression. No setter checks, trims or rejects its
 * input, so null and empty strings are kept as given. The fields are independent of one another,
 * so the setters can be called in any order.
 */
namespace CFDI.src.Complementos
{
    public class ComercioReceptor
    {
        /// <summary>
        /// All eleven fields start as null until their setter runs, and nothing in the class
        /// requires any of them to be filled.
        /// </summary>
        private string numeroRegIdTrib;
        private string calle;
        private string numeroExterior;
        private string numeroInterior;
        private string colonia;
        private string localidad;
        private string referencia;
        private string municipio;
        private string estado;
        private string pais;
        private string codigoPostal;


        /// <summary>
        /// Returns the result of the assignment, which is the argument itself; for example,
        /// setNumeroRegIdTrib("X") stores "X" and also yields "X".
        /// </summary>
        public string setNumeroRegIdTrib(string numeroRegIdTrib)
        {
            return this.numeroRegIdTrib = numeroRegIdTrib;
        }

        public string getNumeroRegIdTrib()
        {
            return numeroRegIdTrib;
        }

        public string setCalle(string calle)
        {
            return this.calle = calle;
        }

        public string getCalle()
        {
            return calle;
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

        public string setCodigoPostal(string codigoPostal)
        {
            return this.codigoPostal = codigoPostal;
        }

        /// <summary>
        /// Like every getter here, this returns the stored reference unchanged, so a field that was
        /// never set comes back as null.
        /// </summary>
        public string getCodigoPostal()
        {
            return codigoPostal;
        }

    }
}
