/*
 * Adapts an IBaseQrCode to IQR: generar encodes the URI of the given parameters, and getQRString
 * then returns the resulting image as Base64, so generar must run first.
 */
using System;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.Helpers.Qr
{
   public class QRBase: IQR
    {
        IBaseQrCode _baseQr;
        public QRBase(IBaseQrCode baseQr=null)
        {
            // Falls back to a new BaseQrCode when no generator is injected, as in QRUtil.
            this._baseQr = baseQr ?? new BaseQrCode();
           
        }

        public IQR generar(ParametrosQr parametros)
        {
          
            if (parametros == null)
            {
                throw new Exception("Los parametros para generar el QR son necesarios");
            }

          


            this._baseQr.generardorQR(parametros.URI);

            return this;
        }

        public string getQRString()
        {
            return this._baseQr.getQrToBase64();
        }
    }
}
