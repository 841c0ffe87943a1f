/*
 * Picks the report implementation for a CFDI version. Versions 4.0, 3.3 and 3.2 all get a new
 * ReporteNorvinix_CSV, and any other version throws. The instance is returned empty, so the caller
 * must still call create on it.
 */
using Common.src.Enum;
using Reporteador.src.Completo;
using System;

namespace Reporteador.src.IO.Completo.CSV.Especializados.Norvinix
{
    public class ReporteNorvinix_CSV_Factory
    {
        private readonly TipoVersion version;
        public ReporteNorvinix_CSV_Factory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporteCompleto build()
        {
            IReporteCompleto option = null;
            switch (this.version)
            {
                case TipoVersion.CUATRO_CERO:
                    option = new ReporteNorvinix_CSV();
                    break;
                case TipoVersion.TRES_TRES:
                    option = new ReporteNorvinix_CSV();
                    break;

                case TipoVersion.TRES_DOS:
                    option = new ReporteNorvinix_CSV();
                    break;

                default:
                    // Any TipoVersion other than the three listed ends up here.
                    throw new Exception("Tipo de versión no permitida");

            }
            return option;
        }

    }
}
