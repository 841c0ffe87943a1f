/*
 * Holds one right-of-way entry with its type and the paid kilometres as a double, linked to a rail
 * transport record.
 */
namespace Common.src.Model.Carta_Porte
{
    public class TransporteFerroviarioDerechosDePasoModel
    {
        private string UUID;
        public string TipoDerechoDePaso { get; set; }
        public double KilometrajePagado { get; set; }
        public string IdGuidTransporteFerroviario { get; set; }
        public string Procedencia { get; set; }
    }
}
