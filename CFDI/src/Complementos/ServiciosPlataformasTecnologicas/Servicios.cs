/*
 * Owns a list of DetallesDelServicio that starts empty. addDetallesDelServicio appends and allows
 * duplicates and null, and getDetallesDelServicio returns the live list, so callers can change it.
 */
using System.Collections.Generic;

namespace CFDI.src.Complementos.ServiciosPlataformasTecnologicas
{
    public class Servicios
    {
        private List<DetallesDelServicio> DetallesDelServicio = new List<DetallesDelServicio>();
        
        public List<DetallesDelServicio> getDetallesDelServicio()
        {
            return DetallesDelServicio;
        }

        public void addDetallesDelServicio(DetallesDelServicio detallesDelServicio) 
        {
            this.DetallesDelServicio.Add(detallesDelServicio);
        }
    }
}
