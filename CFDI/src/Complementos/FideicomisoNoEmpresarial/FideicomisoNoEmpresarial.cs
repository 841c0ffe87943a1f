/*
 * Holds a version string and references to IngresosOEntradas, DeduccOSalidas and
 * RetEfectFideicomiso as auto-properties; none is initialized, so all stay null until assigned.
 */
using System;

namespace CFDI.src.Complementos.FideicomisoNoEmpresarial
{
    public class FideicomisoNoEmpresarial
    {
        public string Version { get; set; }
        public IngresosOEntradas IngresosOEntradas { get; set; }
        public DeduccOSalidas DeduccOSalidas { get; set; }
        public RetEfectFideicomiso RetEfectFideicomiso { get; set; }

        public string setVersion(string version)
        {
            return this.Version = version;
        }

        public string getVersion()
        {
            return this.Version;
        }
    }
}
