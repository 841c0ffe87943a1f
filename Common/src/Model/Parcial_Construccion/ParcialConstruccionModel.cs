/*
 * Holds a construction record keyed by UUID, with its version, permit number and property, and
 * joins the property's address parts into one line through Inmueble().
 */
using SqlKata;
using System;

namespace Common.src.Model.Parcial_Construccion
{
    public class ParcialConstruccionModel
    {
        //PERMISOSLICENCIAS
        public string UUID { get; set; }

        public string Version { get; set; }
        public string NumeroPerLicoAut { get; set; }
        public ParcialConstruccionInmuebleModel _inmueble { get; set; }
        public string IdGuidParcialConstruccion { get; set; }
        public string IdGuidComprobante { get; set; } = "";
        public string Procedencia { get; set; }
        /// <summary>
        /// Returns "" when _inmueble is null; otherwise it joins postal code, state, municipality,
        /// locality, colony, exterior number, street, reference and interior number in that order,
        /// with two spaces after state and municipality and one elsewhere, and empty parts still
        /// leave their spaces.
        /// </summary>
        public string Inmueble()
        {
            string i = "";
            if (_inmueble != null)
            {
                i = _inmueble.CodigoPostal + " " + _inmueble.Estado + "  " + _inmueble.Municipio + "  " + _inmueble.Localidad + " " + _inmueble.Colonia + " " + _inmueble.NumeroExterior + " " + _inmueble.Calle + " " + _inmueble.Referencia + " " + _inmueble.NumeroInterior;
            }
            return i;
        }
    }
}
