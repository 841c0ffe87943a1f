namespace Common.src.Model.Comercio_Exterior
{
    /// <summary>
    /// Model of the ComercioMercancia entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class ComercioMercanciaModel
    {
        public string IdGuidComercioMercancia { get; set; }
        public string NumeroIdentificacion { get; set; }
        public string FraccionArancelaria { get; set; }
        public double CantidadAduana { get; set; }
        public string UnidadAduana { get; set; }
        public double ValorUnitarioAduana { get; set; }
        public double ValorDolares { get; set; }
        public string IdGuidComercioExterior { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
