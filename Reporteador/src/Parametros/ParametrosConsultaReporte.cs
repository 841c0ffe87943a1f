/*
 * Wraps one ConsultaWSSATModel; ParametrosReporteBuilder.ParametrosConsultas collects these
 * instances.
 */
using Common.src.Model.Certificados;

namespace Reporteador.src.Parametros
{
    public class ParametrosConsultaReporte
    {
        public Common.src.Model.Certificados.ConsultaWSSATModel Consulta { get; set; }
    }
}
