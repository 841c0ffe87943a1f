/*
 * Groups issuer and receiver RFC, UUID, a Total kept as text, and a status string.
 */
namespace Common.src.Model
{
    public class ParametrosEstatus
    {
        public string RFCEmisor { get; set; }

        public string RFCReceptor { get; set; }

        public string UUID { get; set; }

        public string Total { get; set; }

        public string Estatus { get; set; }
    }
}
