/*
 * Turns a list of companies into the builder the companies report reads, wrapping each
 * EmpresaModel in a ParametrosEmpresas row in enumeration order.
 */
using System.Collections.Generic;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Mapping.MappingCatalogos
{
    /// <summary>
    /// Rows of the companies catalogue report, one per company (like MappingReporteCliente).
    /// </summary>
    public class FacadeReporteEmpresa : IMappingReporte
    {
        /// <summary>
        /// Held as given and enumerated again on every get call; a null list makes get throw.
        /// </summary>
        IEnumerable<Common.src.Model.EmpresaModel> _lista;

        public FacadeReporteEmpresa(IEnumerable<Common.src.Model.EmpresaModel> lista)
        {
            _lista = lista;
        }

        /// <summary>
        /// Empty, because the class keeps only a reference to the caller's list.
        /// </summary>
        public void Dispose()
        {
        }

        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            List<ParametrosEmpresas> lista = new List<ParametrosEmpresas>();
            foreach (Common.src.Model.EmpresaModel item in _lista)
            {
                lista.Add(new ParametrosEmpresas { Empresa = item });
            }
            parametrosReporteBuilder.ParametrosEmpresas = lista;
            return parametrosReporteBuilder;
        }
    }
}
