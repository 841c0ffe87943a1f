/*
 * Maps a TipoVersion to one of three IReporter implementations, each constructed with a null
 * argument, and rejects any other value.
 */
using Common.src.Enum;
using System;

namespace Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX
{
    public class ReporteConceptosCuentaTercerosCLaveXLSXFactory
    {
        private readonly TipoVersion version;

        public ReporteConceptosCuentaTercerosCLaveXLSXFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporter build()
        {
            IReporter reporter = null;
            // The version is fixed at construction, so every build call on one factory returns a
            // new reporter of the same class.
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporter = new ReporteConceptosCuentaTerceroClaveV33(null);
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporter = new ReporteConceptosCuentaTerceroClaveV40(null);
                    break;
                case TipoVersion.AMBOS:
                    reporter = new ReporteConceptosCuentaTerceroClaveTodas(null);
                    break;
                default:
                    // Any TipoVersion value outside the three cases throws a plain Exception
                    // instead of returning null.
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporter;
        }
    }
}
