/*
 * Holds a version, a numPerLicoAut string and one Inmueble. inmueble stays null until SetInmueble
 * is called; that method's name starts with a capital S, unlike the other setters.
 */
using CFDI.src.Utils;

namespace CFDI.src.Complementos.Servicio_Parciales_Construccion
{
    public class ServicioParcialesConstruccion
    {
        private string version;
        private string numPerLicoAut;
        private Inmueble inmueble;


        /// <summary>
        /// Stores the caller's reference, so later changes to that Inmueble show through
        /// getInmueble.
        /// </summary>
        public void SetInmueble(Inmueble inmueble)
        {
            this.inmueble = inmueble;
        }


        public Inmueble getInmueble()
        {
            return inmueble;
        }


		public string setVersion(string version)
		{
			return this.version = version;
		}


		public string getVersion()
		{
			return version;
		}


		public string setNumPerLicoAut(string NumPerLicoAut)
		{
			return numPerLicoAut = NumPerLicoAut;
		}


		public string getNumPerLicoAut()
		{
			return numPerLicoAut;
		}
	}
}
