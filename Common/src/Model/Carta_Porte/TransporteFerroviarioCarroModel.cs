/*
 * Holds one rail car's type, registration, guide and net tonnage as a double, linked to its rail
 * transport record; its UUID and its own key are private fields with no accessor.
 */
namespace Common.src.Model.Carta_Porte
{
    public class TransporteFerroviarioCarroModel
    {
        private string UUID;
        private string IdGuidCartaPorteFerroviarioCarro;
        public string TipoCarro { get; set; }
        public string MatriculaCarro { get; set; }
        public string GuiaCarro { get; set; }
        public double ToneladasNetasCarro { get; set; }
        public string IdGuidTransporteFerroviario { get; set;}
        public string Procedencia { get; set; }
    }
}
