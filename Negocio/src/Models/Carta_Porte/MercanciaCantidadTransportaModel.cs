namespace Common.src.Model.Carta_Porte
{
    /// <summary>
    /// Model of the MercanciaCantidadTransporta entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class MercanciaCantidadTransportaModel
    {
        public string IdGuidMercanciaCantidadTransporta { get; set; }
        public string Cantidad { get; set; }
        public string IDOrigen { get; set; }
        public string IDDestino { get; set; }
        public string CvesTransporte { get; set; }
        public string UUID { get; set; }
        public string IdGuidMercanciasMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
