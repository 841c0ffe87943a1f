/*
 * Maps a Parametros for a payment receipt to its PDF generator by CFDI version, giving the chosen
 * class the comprobante model and the configuration. CFDI 3.2 is not among the cases and so takes
 * the default branch.
 */
using System;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Exceptions;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.IO.PDF.Pagos.V33.Vigente;
using VersionImpresaPDF.src.IO.PDF.Pagos.V4._0;

namespace VersionImpresaPDF.src.Factories.Pagos
{
    /// <summary>
    /// Payment receipts have separate generators for CFDI 3.3 and 4.0. Any other version throws
    /// TipoVersionException.
    /// </summary>
    public class PagosTipoVersionFactory
    {

        public IPDF select(Parametros parametros)
        {
            try
            {
                IPDF IPDF = null;
                // Only TipoVersion decides the branch; the constructors receive ComprobanteModel
                // and Configuracion, and nothing is rendered until the caller uses the returned
                // IPDF.
                switch (parametros.TipoVersion)
                {
                    case Common.src.Enum.TipoVersion.TRES_TRES:
                        IPDF = new PDFPagoV33(parametros.ComprobanteModel, parametros.Configuracion);
                        break;
                    case Common.src.Enum.TipoVersion.CUATRO_CERO:
                        IPDF = new PDFPagoV40(parametros.ComprobanteModel, parametros.Configuracion);
                        break;
                    default:
                        throw new TipoVersionException("Versión no permitida.");

                }
                return IPDF;

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
