/*
 * Holds the address of one property from a construction-permit complement as plain text
 * properties, each null until set. ParcialConstruccionModel.Inmueble() joins them in its own fixed
 * order and turns any null part into an empty string.
 */
using Common.src.Model;
using SqlKata;

namespace Common.src.Model.Parcial_Construccion
{
    /// <summary>
    /// Address of the property named in a construction-permit complement.
    /// </summary>
    public class ParcialConstruccionInmuebleModel
    {
        //PERMISOSLICENCIAS:INMUEBLE
        public string UUID { get; set; }

        public string Calle { get; set; }
        public string NumeroExterior { get; set; }
        public string NumeroInterior { get; set; }
        public string Colonia { get; set; }
        public string Localidad { get; set; }
        public string Referencia { get; set; }
        public string Municipio { get; set; }
        public string Estado { get; set; }
        public string CodigoPostal { get; set; }
        /// <summary>
        /// Shares its name with the id on ParcialConstruccionModel, and nothing in this class sets
        /// it.
        /// </summary>
        public string IdGuidParcialConstruccion { get; set; }
        public string Procedencia { get; set; }
    }
}
