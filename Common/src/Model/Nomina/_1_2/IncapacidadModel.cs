/*
 * Uses public fields rather than properties. NominaModel.calcularIncapacidades sums
 * ImporteMonetario, and IsOk starts as true.
 */
using System;

namespace Common.src.Model.Nomina._1_2
{
    public class IncapacidadModel
    {
        public String UUID;

        public string DiasIncapacidad;
        public string TipoIncapacidad;
        public Double ImporteMonetario;
        public String IdGuidNomina;
        public string Procedencia;
        public bool IsOk = true;

    }
}
