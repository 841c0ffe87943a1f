/*
 * Turns a Parametros into a payroll PDF generator in two steps: the payroll complement version
 * picks a nested factory, and that factory picks a generator by CFDI version from the same
 * Parametros. The method only builds and returns the generator; rendering happens later through
 * the IPDF it returns.
 */
using System;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Exceptions;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.src.Factories.Nomina.V11;
using VersionImpresaPDF.src.Factories.Nomina.V12;

namespace VersionImpresaPDF.src.Factories.Nomina
{
    public class NominaTipoVersionNominaFactory
    {
        /// <summary>
        /// Selects by payroll complement version first; the chosen factory then selects by CFDI
        /// version. Any other payroll version throws TipoVersionNominaException.
        /// </summary>
        public IPDF select(Parametros parametrosn)
        {
            try
            {
               
                IPDF IPDF = null;

                // The two exception types tell callers which field was rejected:
                // TipoVersionNominaException here for the payroll version, TipoVersionException
                // from the nested factories for the CFDI version.
                switch (parametrosn.TipoVersionNomina)
                {
                    case Common.src.Enum.TipoVersionNomina.Version11:

                        IPDF = new NominaTipoVersionFactory()
                            .select(parametrosn);
                        break;
                    case Common.src.Enum.TipoVersionNomina.Version12:

                        IPDF = new NominaTipoVersionFactory12()
                            .select(parametrosn);
                        break;                       

                    default:

                        throw new TipoVersionNominaException("Versión no permitida.");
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
