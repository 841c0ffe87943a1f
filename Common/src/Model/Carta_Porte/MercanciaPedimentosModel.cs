/*
 * Holds one pedimento string for a goods line, linked by IdGuidCartaPorteMercanciasMercancia.
 */
namespace Common.src.Model.Carta_Porte
{
    public class MercanciaPedimentosModel
    {
        private string UUID;
        public string Pedimento { get; set; }
        public string IdGuidCartaPorteMercanciasMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
