namespace Common.src.Model.Comercio_Exterior
{
    /// <summary>
    /// Model of the ComercioDestinatarioDomicilio entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class ComercioDestinatarioDomicilioModel
    {
        public string IdGuidComercioDestinatario { get; set; }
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
        public string UUID { get; set; }
        public string IdGuidComercioDestinatarioDomicilio { get; set; }
        public string Procedencia { get; set; }
    }
}
