/*
 * Maps a Parametros for payroll 1.2 to a PDF generator by CFDI version, passing the comprobante
 * model and configuration to whichever class is chosen. NominaTipoVersionNominaFactory calls it
 * after matching payroll version 1.2.
 */
using System;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.Exceptions;

namespace VersionImpresaPDF.src.Factories.Nomina.V12
{
    public class NominaTipoVersionFactory12
        

    {
        /// <summary>
        /// Payroll 1.2 on CFDI 3.2 and 3.3 shares one template, while CFDI 4.0 uses a different
        /// PDFNomina12 class from another namespace. Any other CFDI version throws.
        /// </summary>
        public IPDF select(Parametros parametros)
        {
            try
            {
                IPDF IPDF = null;

                switch (parametros.TipoVersion)
                {
                    // The 3.3 and 3.2 cases build the same class from the V32.V1._2 namespace, so
                    // a change to that template affects both CFDI versions.
                    case Common.src.Enum.TipoVersion.TRES_TRES:

                        IPDF = new VersionImpresaPDF.IO.PDF.Nomina.V32.V1._2.PDFNomina12(parametros.ComprobanteModel,parametros.Configuracion);

                        break;
                    case Common.src.Enum.TipoVersion.TRES_DOS:

                        IPDF = new VersionImpresaPDF.IO.PDF.Nomina.V32.V1._2.PDFNomina12(parametros.ComprobanteModel, parametros.Configuracion);

                        break;

                    case Common.src.Enum.TipoVersion.CUATRO_CERO:

                        // Written with its full namespace because both candidate classes are named
                        // PDFNomina12; only this branch gets the 4.0 one.
                        IPDF = new VersionImpresaPDF.src.IO.PDF.Nomina.V1._2._4._0.PDFNomina12(parametros.ComprobanteModel, parametros.Configuracion);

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
