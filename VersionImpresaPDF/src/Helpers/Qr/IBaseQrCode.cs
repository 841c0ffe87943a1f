using QRCoder;

namespace VersionImpresaPDF.src.Helpers.Qr
{
    /// <summary>
    /// Call generardorQR before getQrToBase64 or getQrByte, because both return the image built
    /// from the last string passed in.
    /// </summary>
    public interface IBaseQrCode
    {
        /// <summary>
        /// Método para iniciar la generación del código QR
        /// </summary>
        /// <param name="cadena">Cadena: Ruta pdf generado &amp;&amp; Fecha de verificación del comprobante</param>
        void generardorQR(string cadena);
        /// <summary>
        /// Método que devuelve el código QR en Base64
        /// </summary>
        /// <returns>Base64 del código QR</returns>
        string getQrToBase64();
        /// <summary>
        /// Método que devuelve el código QR en formato de Bytes[]
        /// </summary>
        /// <returns>Bytes[] del código QR</returns>
        byte[] getQrByte();

    }
}
