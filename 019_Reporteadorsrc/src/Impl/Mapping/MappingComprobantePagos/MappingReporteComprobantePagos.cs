using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Mapping.MappingComprobantePagos
{
    /// <summary>
    /// Rows of the payment receipts report: one per payment receipt, as ComprobantePagoFactory
    /// loaded it with its related CFDIs and related documents.
    /// </summary>
    public class MappingReporteComprobantePagos : IMappingReporte
    {
        private IEnumerable<ComprobantePagosModel> _comprobantePagos;

        public MappingReporteComprobantePagos(IDbConnection connection, Configuracion configuracion,
            IEnumerable<ComprobantePagosModel> comprobantePagos, TipoProcedencia tipoProcedencia, TipoReportes tipoReportes,
            ParametrosBusquedaSQL parametrosBusquedaSQL, IEnumerable<ComprobanteModel> comprobantes)
        {
            _comprobantePagos = comprobantePagos;
        }

        public void Dispose()
        {
            _comprobantePagos = null;
        }

        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();
            foreach (ComprobantePagosModel comprobantePagos in _comprobantePagos)
            {
                parametrosReporteBuilder.ParametrosReporteComprobantePagos.Add(new ParametrosComprobanteModel { ComprobantePagosModel = comprobantePagos });
            }
            return parametrosReporteBuilder;
        }
    }
}
