/*
 * Wraps a deserialized RawValidacion behind IValidarRFCEstatus. A null input is replaced by a
 * default RawValidacion, so the getters return "" or false instead of failing.
 */
using APIValidarRFCSAT.src.Models;
using APIValidarRFCSAT.src.Models.Parse;

namespace APIValidarRFCSAT.src.Impl
{
    public class ValidarRFCEstatus : IValidarRFCEstatus
    {
        private readonly RawValidacion rawValidacion;

        public ValidarRFCEstatus(RawValidacion rawValidacion)
        {
            this.rawValidacion = rawValidacion != null ? rawValidacion : new RawValidacion();
        }

        public string getRFC()
        {
            return rawValidacion.RFC;
        }

        public string getMensaje()
        {
            return rawValidacion.Mensaje;
        }

        public bool isEstatus()
        {
            return rawValidacion.Estatus;
        }

        public Nomina getNomina()
        {
            // Returns a new Nomina on each call. Its fields are filled only when Estatus is true
            // and the response had a nomina object; otherwise both fields stay null.
            Nomina nomina = new Nomina();

            if (rawValidacion.Estatus)
            {
                nomina.SNCF = rawValidacion?.Nomina?.SNCF;
                nomina.subContratacion = rawValidacion?.Nomina?.subContratacion;
            }

            return nomina;

        }

        public bool isLCO()
        {
            return rawValidacion.LCO;
        }
    }
}
