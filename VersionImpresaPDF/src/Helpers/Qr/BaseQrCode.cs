/*
 * Encodes a text into a QR image with QRCoder and keeps the JPEG bytes in memory. generardorQR
 * must run before getQrToBase64 or getQrByte, which read the stored stream and throw
 * NullReferenceException before any generation; each new generation replaces the previous image.
 */
using QRCoder;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace VersionImpresaPDF.src.Helpers.Qr
{
    public class BaseQrCode:IBaseQrCode
    {
        QRCodeGenerator _qrGenerator = null;
        MemoryStream _imagenStream = null;
        public BaseQrCode()
        {

            _qrGenerator = new QRCodeGenerator();


        }

        public void generardorQR(string cadena)
        {
            try
            {
                // ECC level L, the lowest, keeps the symbol smaller for a given text.
                QRCodeData qrCodeData = _qrGenerator.CreateQrCode(cadena, QRCodeGenerator.ECCLevel.L);
                var qrCode = new QRCode(qrCodeData);
                this._imagenStream = new MemoryStream();
                // Draws each QR module 20 pixels wide.
                Bitmap qrCodeImage = qrCode.GetGraphic(20);
                qrCodeImage.Save(this._imagenStream, ImageFormat.Jpeg);
            }
            catch (Exception)
            {
                throw new Exception("Error en generar el QR");
            }
           
        }

        public string getQrToBase64()
        {

            return Convert.ToBase64String(this._imagenStream.ToArray());
        }
        public byte[] getQrByte()
        {
            return this._imagenStream.ToArray();
        }
    }
}
