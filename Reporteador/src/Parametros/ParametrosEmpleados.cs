/*
 * Wraps one EmpleadoModel; ParametrosReporteBuilder.ParametrosEmpleados collects them and Dispose
 * clears that list.
 */
using Common.src.Model.Catalogos;

namespace Reporteador.src.Parametros
{
    public class ParametrosEmpleados
    {
        public EmpleadoModel Empleado { get; set; }
    }
}
