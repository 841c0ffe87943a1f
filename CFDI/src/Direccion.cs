/*
 * Holds one postal address as separate text parts plus an optional Ubicacion. With no constructor,
 * every field is null until its setter runs. The getters trim the stored text and most then pass
 * it through CFDIUtils.cleanInput, so each getter except getUbicacion needs its value set first.
 */
using CFDI.src.Utils;

namespace CFDI.src
{
    public class Direccion
    {
        private string calle;
        private string colonia;
        private string referencia;
        private string numeroExterior;
        private string numeroInterior;
        private string codigoPostal;
        private Ubicacion ubicacion;

        public void setCalle(string calle)
        {
            this.calle = calle;
        }

        public string getCalle()
        {
            // Trim is called directly on the field, so the value must already be set to a non-null
            // string before this getter is used.
            return CFDIUtils.cleanInput(this.calle.Trim());
        }

        public void setColonia(string colonia)
        {
            this.colonia = colonia;
        }
		
        public string getColonia()
        {
            return CFDIUtils.cleanInput(this.colonia.Trim());
        }
		
        public void setReferencia(string referencia)
        {
            this.referencia = referencia;
        }
		
        public string getReferencia()
        {
            return CFDIUtils.cleanInput(this.referencia.Trim());
        }
		
        public void setNumeroExterior(string numeroExterior)
        {
            this.numeroExterior = numeroExterior;
        }
		
		public string getNumeroExterior()
        {
            return CFDIUtils.cleanInput(this.numeroExterior.Trim());
        }
		
        public void setNumeroInterior(string numeroInterior)
        {
            this.numeroInterior = numeroInterior;
        }
		
        public string getNumeroInterior()
        {
            // Unlike the street, colonia, reference and exterior number, this value is only
            // trimmed and not passed through cleanInput.
            return this.numeroInterior.Trim();
        }
		
        public void setCodigoPostal(string codigoPostal)
        {
            this.codigoPostal = codigoPostal;
        }
		
		public string getCodigoPostal()
        {
            return this.codigoPostal.Trim();
        }
		
        public void setUbicacion(Ubicacion ubicacion)
        {
            this.ubicacion = ubicacion;
        }
		
        public Ubicacion getUbicacion()
        {
            return ubicacion;
        }
    }
}
