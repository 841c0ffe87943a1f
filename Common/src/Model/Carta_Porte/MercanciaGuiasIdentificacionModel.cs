/*
 * Holds one identification guide's number, description and weight for a goods line, linked by
 * IdGuidCartaPorteMercanciasMercancia; the weight is stored as a double.
 */
namespace Common.src.Model.Carta_Porte
{
    public class MercanciaGuiasIdentificacionModel
    {
        private string UUID;
        public string NumeroGuiaIdentificacion { get; set; }
        public string DescripGuiaIdentificacion { get; set; }
        public double PesoGuiaIdentificacion { get; set; }
        public string IdGuidCartaPorteMercanciasMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
