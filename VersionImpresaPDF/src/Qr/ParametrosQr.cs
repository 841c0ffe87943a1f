/*
 * Holds the values that make up a document's QR code; URI is rebuilt by QRFactory on every read
 * from whatever properties are set at that moment.
 */
using VersionImpresaPDF.src.Helpers.Qr;

namespace VersionImpresaPDF.src.Qr
{
    public class ParametrosQr
    {
        public string RFCEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string Nacionalidad { get; set; }
        public string NumeroRegistroTributario { get; set; }
        public string Sello { get; set; }
        public double Total { get; set; }
        public string UUID { get; set; }
        public string URI
        {
            // Read URI only after the other properties are set, because the factory receives this
            // instance.
            get { return generarURL(); }
        }
        public string Version { get; set; }


        private string generarURL()
        {
            QRFactory qrFactory = new QRFactory(this);
            return qrFactory.select();
        }
    }
}
