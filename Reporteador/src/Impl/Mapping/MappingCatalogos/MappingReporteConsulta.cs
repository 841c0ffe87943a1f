/*
 * Turns stored query records into the builder the query history report reads, with one
 * ParametrosConsultaReporte per ConsultaWSSATModel in enumeration order.
 */
using System.Collections.Generic;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Mapping.MappingCatalogos
{
    /// <summary>
    /// Rows of the CIEC query history report, one per stored query (like MappingReporteCliente).
    /// </summary>
    public class MappingReporteConsulta : IMappingReporte
    {
        IEnumerable<Common.src.Model.Certificados.ConsultaWSSATModel> _lista;

        public MappingReporteConsulta(IEnumerable<Common.src.Model.Certificados.ConsultaWSSATModel> lista)
        {
            _lista = lista;
        }

        /// <summary>
        /// Empty, because the class keeps only a reference to the caller's list.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Builds a new list on each call, so a lazy sequence is evaluated again every time; an
        /// empty input gives an empty, non-null ParametrosConsultas.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            List<ParametrosConsultaReporte> lista = new List<ParametrosConsultaReporte>();
            foreach (Common.src.Model.Certificados.ConsultaWSSATModel item in _lista)
            {
                lista.Add(new ParametrosConsultaReporte { Consulta = item });
            }
            parametrosReporteBuilder.ParametrosConsultas = lista;
            return parametrosReporteBuilder;
        }
    }
}
