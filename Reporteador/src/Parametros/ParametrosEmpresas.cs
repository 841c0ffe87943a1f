/*
 * Wraps one EmpresaModel; ParametrosReporteBuilder.ParametrosEmpresas collects them and Dispose
 * clears that list.
 */
using Common.src.Model;

namespace Reporteador.src.Parametros
{
    public class ParametrosEmpresas
    {
        public EmpresaModel Empresa { get; set; }
    }
}
