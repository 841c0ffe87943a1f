/*
 * Wraps one ProveedorModel; ParametrosReporteBuilder.ParametrosProveedores collects them and
 * Dispose clears that list.
 */
using Common.src.Model.Catalogos;

namespace Reporteador.src.Parametros
{
    public class ParametrosProveedores
    {
        public ProveedorModel Proveedor { get; set; }
    }
}
