/*
 * Wraps one ClienteModel as an element of ParametrosReporteBuilder.ParametrosClientes.
 */
using Common.src.Model.Catalogos;

namespace Reporteador.src.Parametros
{
    public class ParametrosClientes
    {
        public ClienteModel Cliente { get; set; }
    }
}
