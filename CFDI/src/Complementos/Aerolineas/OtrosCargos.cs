/*
 * Collects Cargo entries in a list the constructor creates, beside a total that the caller sets
 * separately.
 */
using System.Collections.Generic;

namespace CFDI.src.Complementos.Aerolineas
{
    public class OtrosCargos
    {
        public double TotalOtrosCargos { get; set; }
        public List<Cargo> Cargos { get; set; }

        public OtrosCargos()
        {
            this.Cargos = new List<Cargo>();
        }

        public void addOtrosCargos(Cargo cargo)
        {
            // A null cargo is ignored, and TotalOtrosCargos is not changed here.
            if (cargo != null)
            {
                this.Cargos.Add(cargo);
            }
        }

    }
}
