namespace Common.src.Model.Carta_Porte
{
    /// <summary>
    /// Model of the CartaPorteFiguraTransporteTiposFigura entity: the same fields, as the mappers copy them by name.
    /// </summary>
    public class CartaPorteFiguraTransporteTiposFiguraModel
    {
        public string IdGuidCartaPorteFiguraTransporteTiposFigura { get; set; }
        public string TipoFigura { get; set; }
        public string RFCFigura { get; set; }
        public string NumLicencia { get; set; }
        public string NombreFigura { get; set; }
        public string NumRegIdTribFigura { get; set; }
        public string ResidenciaFiscalFigura { get; set; }
        public string IdGuidCartaPorte { get; set; }
        public string UUID { get; set; }
        public string Procedencia { get; set; }
    }
}
