/*
 * Maps a Parametros to the derivatives operations withholding PDF generator, constructing
 * PDFCompletoV20OperacionesConDerivados from RetencionModel and Configuracion on each call.
 */
using System;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Exceptions;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.src.IO.PDF.Retenciones.V20;

namespace VersionImpresaPDF.src.Factories.Retenciones.OperacionesConDerivados
{
    /// <summary>
    /// For the derivatives operations complement, withholding versions 1.0 and 2.0 share one V20
    /// generator. Any other version throws TipoVersionException.
    /// </summary>
    public class CompletoTipoVersionRetencionOperacionesConDerivadosFactory
    {
        public IPDF select(Parametros parametros)
        {
            IPDF IPDF = null;
            try
            {

                // The model's contents are not inspected; only TipoVersionRetencion decides, so a
                // model for another complement would still reach this generator.
                switch (parametros.TipoVersionRetencion)
                {
                    case Common.src.Enum.TipoVersionRetencion.UNO_CERO:
                        IPDF = new PDFCompletoV20OperacionesConDerivados(parametros.RetencionModel, parametros.Configuracion);
                        break;
                    case Common.src.Enum.TipoVersionRetencion.DOS_CERO:
                        IPDF = new PDFCompletoV20OperacionesConDerivados(parametros.RetencionModel, parametros.Configuracion);
                        break;
                    default:

                        throw new TipoVersionException("Versión no permitida.");

                }
            }
            catch (Exception)
            {
                // Rethrows as is, so a version error surfaces as TipoVersionException rather than
                // a wrapped exception.
                throw;
            }

            return IPDF;

        }
    }
}
