/*
 * Builds the rows of the payment receipts report from the receipts passed to the constructor. get
 * walks them in order and, for each receipt, fills its paid documents and its related CFDIs
 * through two adapters keyed by the receipt's UUID, then wraps it as one row. Both adapters share
 * the connection and configuration given to the constructor and are released by Dispose.
 */
using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Adaptadores.ComprobantesPagos;
using Reporteador.src.Impl.Adaptadores.ComprobantesPagos2;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Mapping.MappingComprobantePagos
{
    /// <summary>
    /// Rows of the payment receipts report: one per payment receipt, as ComprobantePagoFactory
    /// loaded it, with the stored payment documents that pay it and the CFDIs that relate it.
    /// </summary>
    public class MappingReporteComprobantePagos : IMappingReporte
    {
        private IEnumerable<ComprobantePagosModel> _comprobantePagos;
        private ComprobanteDocumentoRelacionadoAdapter _documentoRelacionado;
        private ComprobanteCFDIRelacionadoAdapter _cfdiRelacionado;

        public MappingReporteComprobantePagos(IDbConnection connection, Configuracion configuracion,
            IEnumerable<ComprobantePagosModel> comprobantePagos, TipoProcedencia tipoProcedencia, TipoReportes tipoReportes,
            ParametrosBusquedaSQL parametrosBusquedaSQL, IEnumerable<ComprobanteModel> comprobantes)
        {
            _comprobantePagos = comprobantePagos;
            _documentoRelacionado = new ComprobanteDocumentoRelacionadoAdapter(connection, configuracion);
            _cfdiRelacionado = new ComprobanteCFDIRelacionadoAdapter(connection, configuracion);
        }

        public void Dispose()
        {
            // After Dispose the receipts reference is gone, so get must not be called again.
            _comprobantePagos = null;
            _documentoRelacionado.Dispose();
            _cfdiRelacionado.Dispose();
        }

        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            foreach (ComprobantePagosModel comprobantePagos in _comprobantePagos)
            {
                // The receipt objects are changed in place, so the caller's collection sees the
                // filled lists after get; a second get queries again and overwrites them.
                comprobantePagos.DocumentosRelacionados = _documentoRelacionado.extraer(comprobantePagos.UUID);
                comprobantePagos.CFDIRelacionados = _cfdiRelacionado.extraer(comprobantePagos.UUID);
                // Rows follow the input order, one per receipt; an empty input gives a builder to
                // which no row was added.
                parametrosReporteBuilder.ParametrosReporteComprobantePagos.Add(new ParametrosComprobanteModel { ComprobantePagosModel = comprobantePagos });
            }
            return parametrosReporteBuilder;
        }
    }
}
