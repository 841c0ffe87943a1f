/*
 * Maps a Parametros for payroll 1.1 to its PDF generator, handing the comprobante model and the
 * configuration to the constructor; NominaTipoVersionNominaFactory calls it when the payroll
 * version is 1.1.
 */
using System;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.Exceptions;
using VersionImpresaPDF.IO.PDF.Nomina.V32.V1._1;

namespace VersionImpresaPDF.src.Factories.Nomina.V11
{
    public class NominaTipoVersionFactory
    {

        /// <summary>
        /// Payroll 1.1 is supported only on CFDI 3.2. Every other CFDI version throws
        /// TipoVersionException.
        /// </summary>
        public IPDF select(Parametros parametros)
        {
            try
            {
                IPDF IPDF = null;

                switch (parametros.TipoVersion)
                {
                    case Common.src.Enum.TipoVersion.TRES_DOS:

                        // Only ComprobanteModel and Configuracion are read from Parametros here;
                        // TipoVersionNomina is not consulted again.
                        IPDF = new PDFNomina11(parametros.ComprobanteModel,parametros.Configuracion);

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
