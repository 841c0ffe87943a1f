/*
 * Holds one receipt of the complete report together with the output path for it.
 */
using System;
using Common.src.Model;

namespace Reporteador.src.Impl
{
    public class ParametrosReporteCompleto
    {
        public ComprobanteModel Comprobante { get; set; }
        public String PathFull { get; set; }

        public ParametrosReporteCompleto()
        {
        }
    }
}
