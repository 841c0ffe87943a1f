/*
 * Holds a periodicity, months and year. UUID is a public field, not a property, unlike its
 * siblings.
 */
namespace Common.src.Model
{
    public class InformacionGlobalModel
    {
        public string Periodicidad { get; set; }

        public string Meses { get; set; }

        public string Ano { get; set; }

        public string UUID;

        public string Procedencia { get; set; }

        public string IdGuidComprobante { get; set; } = "";
    }
}
