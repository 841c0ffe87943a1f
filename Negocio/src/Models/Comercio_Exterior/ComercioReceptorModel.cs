/*
 * Plain string data for a foreign-trade receiver: NumeroRegIdTrib, the address parts, and keys to
 * its foreign-trade record, invoice UUID and origin.
 */
namespace Common.src.Model.Comercio_Exterior
{
    /// <summary>
    /// Model of the ComercioReceptores entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class ComercioReceptorModel
    {
        public string IdGuidComercioReceptor { get; set; }
        public string NumeroRegIdTrib { get; set; }
        public string Calle { get; set; }
        public string NumeroExterior { get; set; }
        public string NumeroInterior { get; set; }
        public string Colonia { get; set; }
        public string Localidad { get; set; }
        public string Referencia { get; set; }
        public string Municipio { get; set; }
        public string Estado { get; set; }
        public string Pais { get; set; }
        public string CodigoPostal { get; set; }
        /// <summary>
        /// Links this receiver to its foreign-trade record, the same key that ComercioEmisorModel
        /// and ComercioMercanciaModel carry.
        /// </summary>
        public string IdGuidComercioExterior { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
