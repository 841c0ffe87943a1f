/*
 * Builds the data of a report whose columns the user picks. A complete-report mapping always
 * supplies the receipts, and at most one detail mapping, chosen by the report level in the
 * constructor, supplies line items, payroll, payments or related CFDIs. The constructor only
 * creates the mappings. get then runs the complete mapping, copies a few receipt fields from each
 * receipt's stored model, runs the detail mapping and copies all its detail fields. Last it writes
 * the level, the payment flags and the selected column lists. Dispose passes on to every mapping
 * created.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40;
using Reporteador.src.Impl.Mapping.Reportes_V33;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reporte_Personalizado
{
    /// <summary>
    /// Data of the custom-layout report: the receipts as the complete report maps them, plus the
    /// detail of the level chosen (line items, payroll, payments or related CFDIs) from the
    /// facades of those reports, and the columns the user selected.
    /// </summary>
    public class FacadeReportePersonalizado : IMappingReporte
    {
        /// <summary>
        /// Index 0 is always the complete mapping and index 1, when present, the detail one; get
        /// relies on this order.
        /// </summary>
        private readonly List<IMappingReporte> _mappings = new List<IMappingReporte>();
        private readonly TipoReportePersonalizado _tipoReportePersonalizado;
        /// <summary>
        /// The payment flags are passed through to the builder untouched; get does not use them to
        /// pick data.
        /// </summary>
        private readonly bool _isPago;
        private readonly bool _isPagosTotales;
        private readonly bool _isPagoDocRelacionado;
        /// <summary>
        /// Column selections may be null; get puts an empty list in place of each null one, so the
        /// builder never receives null for them.
        /// </summary>
        private readonly List<string> _listaColumnasTodas;
        private readonly List<string> _listaColumnasComprobante;
        private readonly List<string> _listaColumnasConcepto;
        private readonly List<string> _listaColumnasNomina;
        private readonly List<string> _listaColumnasPagos;
        private readonly List<string> _listaColumnasCFDIRelacionados;

        public FacadeReportePersonalizado(IDbConnection connection, Configuracion configuracion, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia tipoProcedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, TipoReportePersonalizado tipoReportePersonalizado,
            IProcedenciaFactory comprobanteFactory, bool isPago, bool isPagosTotales, bool isPagoDocRelacionado,
            List<string> listaColumnasTodas, List<string> listaColumnasComprobante, List<string> listaColumnasConcepto,
            List<string> listaColumnasNomina, List<string> listaColumnasPagos, List<string> listaColumnasCFDIRelacionados)
        {
            // Materialized once so every mapping gets the same list and the same count, and the
            // caller's sequence is enumerated only here.
            var lista = comprobantes.ToList();
            _tipoReportePersonalizado = tipoReportePersonalizado;
            _isPago = isPago;
            _isPagosTotales = isPagosTotales;
            _isPagoDocRelacionado = isPagoDocRelacionado;
            _listaColumnasTodas = listaColumnasTodas;
            _listaColumnasComprobante = listaColumnasComprobante;
            _listaColumnasConcepto = listaColumnasConcepto;
            _listaColumnasNomina = listaColumnasNomina;
            _listaColumnasPagos = listaColumnasPagos;
            _listaColumnasCFDIRelacionados = listaColumnasCFDIRelacionados;

            // Added before the switch, so it sits at index 0 whatever the level.
            _mappings.Add(new FacadeReporteCompletoV40(connection, lista, tipoProcedencia, lista.Count, configuracion, parametrosBusquedaSQL, comprobanteFactory));
            // A level not listed below adds nothing and leaves one mapping; get then skips the
            // detail copy.
            switch (tipoReportePersonalizado)
            {
                case TipoReportePersonalizado.NivelComprobanteConcepto:
                    _mappings.Add(new FacadeReporteConceptosTodos(connection, lista, tipoProcedencia, lista.Count, configuracion, parametrosBusquedaSQL, comprobanteFactory));
                    break;
                case TipoReportePersonalizado.NivelComprobanteNomina:
                    // Payroll detail uses MappingReporteNomina12V3 with
                    // TipoclaveNomina.CLAVE_INTERNA and a null path.
                    _mappings.Add(new MappingReporteNomina12V3(connection, lista, tipoProcedencia, TipoclaveNomina.CLAVE_INTERNA, lista.Count, configuracion, parametrosBusquedaSQL, null, comprobanteFactory));
                    break;
                case TipoReportePersonalizado.NivelComprobantePagos:
                    // Payments are asked for in the TipoReporteColumnaFila.FILA layout.
                    _mappings.Add(new FacadeReportePagosTodos(connection, lista, tipoProcedencia, lista.Count, configuracion, parametrosBusquedaSQL, TipoReporteColumnaFila.FILA, comprobanteFactory));
                    break;
                case TipoReportePersonalizado.NivelComprobanteCFDIRelacionados:
                    _mappings.Add(new FacacdeReporteCFDIRelacionadosTodos(connection, lista, tipoProcedencia, lista.Count, configuracion, parametrosBusquedaSQL, comprobanteFactory));
                    break;
            }
        }

        /// <summary>
        /// The order matters. The complete mapping's result is the builder returned, the detail
        /// mapping only lends its detail fields, and the flags and columns go last so nothing the
        /// mappings set can replace them.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            var parametrosReporte = _mappings[0].get();
            // The layout reads the receipt's own fields from the listing's row, which holds no seal,
            // certificate or export key: those come from the stored receipt the mapping adds.
            foreach (var comprobante in parametrosReporte?.ParametrosReporteCompleto?.Select(p => p.Comprobante).Where(c => c?.ComprobanteModell != null) ?? Enumerable.Empty<ComprobanteModel>())
            {
                // Receipts without a ComprobanteModell keep whatever these six fields already
                // held.
                comprobante.Sello = comprobante.ComprobanteModell.Sello;
                comprobante.NumeroCertificado = comprobante.ComprobanteModell.NumeroCertificado;
                comprobante.Certificado = comprobante.ComprobanteModell.Certificado;
                comprobante.Exportacion = comprobante.ComprobanteModell.Exportacion;
                comprobante.Confirmacion = comprobante.ComprobanteModell.Confirmacion;
                comprobante.MotivoDescuento = comprobante.ComprobanteModell.MotivoDescuento;
            }
            if (_mappings.Count > 1)
            {
                var detalle = _mappings[1].get();
                // Every detail field is copied whatever the level. In a line-item report, for
                // example, the payroll, payments and related-CFDI fields get whatever the
                // line-item mapping left in them, replacing the complete mapping's values.
                parametrosReporte.ParametrosReporteConceptos = detalle.ParametrosReporteConceptos;
                parametrosReporte.ParametrosReporteNomina = detalle.ParametrosReporteNomina;
                parametrosReporte.PercepcionesEncabezados12 = detalle.PercepcionesEncabezados12;
                parametrosReporte.PercepcionesEncabezados12String = detalle.PercepcionesEncabezados12String;
                parametrosReporte.DeduccionesEncabezados12 = detalle.DeduccionesEncabezados12;
                parametrosReporte.OtrosPagosEncabezados12 = detalle.OtrosPagosEncabezados12;
                parametrosReporte.IncapacidadesEncabezados12 = detalle.IncapacidadesEncabezados12;
                parametrosReporte.ParametrosReportePagos = detalle.ParametrosReportePagos;
                parametrosReporte.ParametrosReporteCFDIRelacionados = detalle.ParametrosReporteCFDIRelacionados;
            }
            parametrosReporte.TipoReporteEspecializado = _tipoReportePersonalizado;
            parametrosReporte.IsPagosPago = _isPago;
            parametrosReporte.IsPagosTotales = _isPagosTotales;
            parametrosReporte.IsPagoDocumetoRelacionado = _isPagoDocRelacionado;
            // A null selection becomes a fresh empty list; a non-null one is the caller's own
            // list, so later changes to it show in the builder.
            parametrosReporte.ListaColumnasTodasSeleccionadas = _listaColumnasTodas ?? new List<string>();
            parametrosReporte.ListaColumnasComprobanteSeleccionadas = _listaColumnasComprobante ?? new List<string>();
            parametrosReporte.ListaColumnasConceptoSeleccionadas = _listaColumnasConcepto ?? new List<string>();
            parametrosReporte.ListaColumnasNominaSeleccionadas = _listaColumnasNomina ?? new List<string>();
            parametrosReporte.ListaColumnasPagosSeleccionadas = _listaColumnasPagos ?? new List<string>();
            parametrosReporte.ListaColumnasCFDIRelacionadosSeleccionadas = _listaColumnasCFDIRelacionados ?? new List<string>();
            return parametrosReporte;
        }

        /// <summary>
        /// Disposes in creation order, complete mapping first; an exception from one stops the loop
        /// before the rest.
        /// </summary>
        public void Dispose()
        {
            foreach (var mapping in _mappings)
            {
                mapping.Dispose();
            }
        }
    }
}
