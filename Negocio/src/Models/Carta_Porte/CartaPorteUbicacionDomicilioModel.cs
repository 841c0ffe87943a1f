namespace Common.src.Model.Carta_Porte
{
    /// <summary>
    /// Model of the CartaPorteUbicacionDomicilio entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class CartaPorteUbicacionDomicilioModel
    {
        public string IdGuidCartaPorteUbicacion { get; set; }
        public string calle { get; set; }
        public string numeroExterior { get; set; }
        public string numeroInterior { get; set; }
        public string colonia { get; set; }
        public string localidad { get; set; }
        public string referencia { get; set; }
        public string municipio { get; set; }
        public string estado { get; set; }
        public string pais { get; set; }
        public string codigoPostal { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
