using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.Helpers.Qr
{
    /// <summary>
    /// generar returns the same contract so a call can chain straight into getQRString; the string
    /// depends on the Url, so the PDF path must exist first.
    /// </summary>
    public interface IQR
    {

        /// <summary>
        /// Metodo que generará el QR al comprobante
        /// </summary>
        /// <param name="parametros">
        /// FechaExpedicion, selloCFDI, Total:
        /// Se obtienen mediante el comprobante
        /// 
        /// Url: Ruta donde se encuentra guardado el archivo Pdf
        /// </param>
        IQR generar(ParametrosQr parametros);
        /// <summary>
        /// Metodo que obtendrá la cadena para agregarlo en el QR
        /// </summary>
        /// <returns></returns>
        string getQRString();
    }
}
