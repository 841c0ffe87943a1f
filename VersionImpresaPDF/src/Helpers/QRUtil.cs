/*
 * Turns QR parameters into a Base64 image string through QRBase, logging any failure and returning
 * an empty string instead of throwing.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using VersionImpresaPDF.src.Helpers.Qr;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.Helpers
{
    public class QRUtil
    {
        public static string QRCadena(ParametrosQr parametros)
        {
            string qrURL = "";
            try
            {
                VersionImpresaPDF.src.Helpers.Qr.IQR qr = new QRBase();
                qr.generar(parametros);
                qrURL = qr.getQRString();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en generar el QR |  Error: {e.Message}");
            }
            // Empty when the parameters were null or QR generation failed, since both throw inside
            // the try.
            return qrURL;
        }
    }
}
