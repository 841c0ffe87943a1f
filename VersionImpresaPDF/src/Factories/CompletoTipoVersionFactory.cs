/*
 * Builds the full-invoice PDF layout object by switching on the version already recorded in
 * Parametros and handing the chosen layout class the ComprobanteModel and Configuracion that
 * Parametros holds at call time. Versions 3.2, 3.3 and 4.0 each get their own layout class.
 * TipoPDFRepository reaches this class for the Completo type, after ImplPDF has filled both fields
 * on the same Parametros.
 */
using System;
using Common.src.Enum;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Exceptions;
using VersionImpresaPDF.IO.PDF.Completo.V32.Vigente;
using VersionImpresaPDF.IO.PDF.Completo.V33.Vigente;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.src.IO.PDF.Completo.V4._0;

namespace VersionImpresaPDF.Factories
{
    /// <summary>
    /// Picks the full-invoice layout for the CFDI version already stored in Parametros.TipoVersion.
    /// </summary>
    public class CompletoTipoVersionFactory
    {
        public IPDF select(Parametros parametros)
        {
            IPDF iPDF = null;

            try
            {
                switch (parametros.TipoVersion)
                {
                    case TipoVersion.TRES_TRES:
                        iPDF = new PDFCompletoV33(parametros.ComprobanteModel, parametros.Configuracion);
                        break;
                    case TipoVersion.CUATRO_CERO:
                        iPDF = new PDFCompletoV40(parametros.ComprobanteModel, parametros.Configuracion);
                        break;
                    case TipoVersion.TRES_DOS:
                        iPDF = new PDFCompletoV32(parametros.ComprobanteModel, parametros.Configuracion);
                        break;
                    default:
                        // Desconocido and any other value end here, so callers must set
                        // TipoVersion first.
                        throw new TipoVersionException("Versión no permitida.");
                }
            }
            catch (Exception) { throw; }

            // iPDF is never null here, because every case either assigns a layout or throws.
            return iPDF;
        }
    }
}
