/*
 * Plain data record linked to a PatronModel by IdGuidPatron, with its own-resource amount kept as
 * a string.
 */
namespace Common.src.Model.Nomina._1_2
{
    public class EntidadSNCFModel
    {
        public string UUID { get; set; }
        public string OrigenRecurso { get; set; }
        public string MontoRecursoPropio { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidPatron { get; set; }
    }
}
