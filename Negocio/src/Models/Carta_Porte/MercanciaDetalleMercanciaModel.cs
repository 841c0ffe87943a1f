namespace Common.src.Model.Carta_Porte
{
    /// <summary>
    /// Model of the MercanciaDetalleMercancia entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class MercanciaDetalleMercanciaModel
    {
        public string IdGuidMercanciaDetalle { get; set; }
        public string UnidadPesoMerc { get; set; }
        public double PesoBruto { get; set; }
        public double PesoNeto { get; set; }
        public double PesoTara { get; set; }
        public string NumPiezas { get; set; }
        public string UUID { get; set; }
        public string IdGuidMercanciasMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
