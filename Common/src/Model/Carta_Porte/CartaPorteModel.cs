/*
 * Holds the top-level carta porte data for one voucher: its version, the international-transport
 * fields and the total distance as a double, linked to the voucher by IdGuidComprobante. Its UUID
 * and its own key are private fields with no accessor.
 */
namespace Common.src.Model.Carta_Porte
{
    public class CartaPorteModel
    {
        private string UUID;
        private string IdGuidCartaPorte;
        public string Version { get; set; }
        public string TranspInternac { get; set; }
        public string numeroPerLicoAut { get; set; }
        public string EntradaSalidaMerc { get; set; }
        public string PaisOrigenDestino { get; set; }
        public string ViaEntradaSalida { get; set; }
        public double TotalDistRec { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }
    }
}
