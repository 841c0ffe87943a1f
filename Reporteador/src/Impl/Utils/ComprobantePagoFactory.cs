/*
 * Builds a ProcedenciaModel for the payment-receipt report. The asynchronous path first loads
 * SAT-sourced CFDI invoices as comprobantes, then loads payment receipts as comprobantesPagos,
 * optionally narrowed to those whose UUID appears among related documents paid inside a date
 * range. Both passes read the same ParametrosBusquedaSQL object and rewrite its TipoProcedencia in
 * between, so the two queries must run in this order. The synchronous getAll skips the invoice
 * pass and uses a different payment query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using Negocio.Servicio.PagoService;
using System.Threading.Tasks;
using Negocio.src.Contratos;
using AccesoDatos.src.Repositorios;
using Negocio.src.Servicio;

using System.Data;


namespace Reporteador.src.Impl.Utils
{
    public class ComprobantePagoFactory : IProcedenciaFactory
    {

        private readonly ParametrosBusquedaSQL _ParametrosBusquedaSQL;
        private IComprobantePagosService _comprobantePagosService;
        private IEnumerable<ComprobantePagosModel> _listaCFDI = null;
        private IDocumentoRelacionadoService _documentoRelacionadoService;
        private ICFDISATService _SATCFDIService;
        /// <summary>
        /// Fixed at TRES_TRES because no constructor parameter sets it, so the invoice query in
        /// getAllAsync always uses that version.
        /// </summary>
        private Common.src.Enum.TipoVersion TipoVersion = TipoVersion.TRES_TRES;

        /// <summary>
        /// Each service left null is built over the given connection and configuration.
        /// </summary>
        public ComprobantePagoFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, Configuracion configuracion, IDbConnection connection, IComprobantePagosService comprobantePagosService = null, IDocumentoRelacionadoService documentoRelacionadoService = null, ICFDISATService satService = null)
        {
            _ParametrosBusquedaSQL = parametrosBusquedaSQL;
            _SATCFDIService = satService ?? new CFDISATService(connection , configuracion);
            _comprobantePagosService = comprobantePagosService ?? new ComprobantePagosService(connection, configuracion);
            _documentoRelacionadoService = documentoRelacionadoService ?? new DocumentoRelacionadoService(connection, configuracion);
        }

        public async Task<ProcedenciaModel> getAllAsync()
        {
            ProcedenciaModel procedenciaModel = new ProcedenciaModel();

            _ParametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_SAT;
            _ParametrosBusquedaSQL.Version = ParseTipoVersion.parseSatTipoVersionToDescripcion(TipoVersion);
            _ParametrosBusquedaSQL.TipoVersion = TipoVersion;
            var listadoCFDI = _SATCFDIService.findAllWhereFull(_ParametrosBusquedaSQL);
            if (listadoCFDI != null)
            {
              
				// Invoices are ordered ascending by Fecha, the opposite of the payment list
				// further down.
				listadoCFDI = listadoCFDI.OrderBy(s => s.Fecha);
				IEnumerable<ComprobanteModel> comprobantes = Negocio.src.Mappers.CFDI_SATExtension.MapingIEnumerableSatModelToComprobanteModel(listadoCFDI);
				procedenciaModel.comprobantes = comprobantes;
            }

            // The source type has to be switched back before the payment query, since the invoice
            // query above set it to LISTADO_SAT on the same parameter object.
            _ParametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.ComprobantePagos;
            // Task.Run and ConfigureAwait(false) keep the service call and the rest of this method
            // off the caller's context, which matters because ProcedenciaFactory blocks on .Result
            // (on the UI thread when a screen asks for the report).
            _listaCFDI = await Task.Run(async () => await _comprobantePagosService.getAllWhereSinLimiteAsync(_ParametrosBusquedaSQL)).ConfigureAwait(false);

            // A payment is kept only if some related document has a matching IdDocumento, compared
            // after ToUpper so case is ignored, and was paid between 00:00:00 of the
            // FechaPagoDesde day and 23:59:59 of the FechaPagoHasta day. For example, a payment
            // whose own Fecha is inside the range is still dropped when its related documents'
            // FechaPago all fall outside it.
            if (_ParametrosBusquedaSQL.isFechaPago)
            {
                var comprobantesPagosRelacionados = _documentoRelacionadoService.getAll();
                // Both Where calls are deferred LINQ, so the date range and UUID match are
                // evaluated only when comprobantesPagos is enumerated, using the parameter values
                // at that moment.
                IEnumerable<DocumentoRelacionadoModel> pagosRelacionados = comprobantesPagosRelacionados.Where(x => x.FechaPago >= _ParametrosBusquedaSQL.FechaPagoDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0) && x.FechaPago <= _ParametrosBusquedaSQL.FechaPagoHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));

                _listaCFDI = _listaCFDI?.Where(comp => pagosRelacionados.Any(doc => doc.IdDocumento.ToUpper() == comp.UUID.ToUpper()));
            }

            if (_listaCFDI != null)
            {
                // Payments end up ordered newest first by Fecha.
                _listaCFDI = _listaCFDI.OrderByDescending(s => s.Fecha);
                procedenciaModel.comprobantesPagos = _listaCFDI;
            }
            return procedenciaModel;
        }

        /// <summary>
        /// Unlike getAllAsync, this path neither sets TipoProcedencia nor loads invoices, and it
        /// calls getAllWhere rather than getAllWhereSinLimiteAsync, so comprobantes stays
        /// unassigned. The date filter and descending sort are the same.
        /// </summary>
        public ProcedenciaModel getAll()
        {
            ProcedenciaModel procedenciaModel = new ProcedenciaModel();

            _listaCFDI = _comprobantePagosService.getAllWhere(_ParametrosBusquedaSQL);

            if (_ParametrosBusquedaSQL.isFechaPago)
            {
                var comprobantesPagosRelacionados = _documentoRelacionadoService.getAll();
                IEnumerable<DocumentoRelacionadoModel> pagosRelacionados = comprobantesPagosRelacionados.Where(x => x.FechaPago >= _ParametrosBusquedaSQL.FechaPagoDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0) && x.FechaPago <= _ParametrosBusquedaSQL.FechaPagoHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59));

                _listaCFDI = _listaCFDI?.Where(comp => pagosRelacionados.Any(doc => doc.IdDocumento.ToUpper() == comp.UUID.ToUpper()));
            }

            if (_listaCFDI != null)
            {
                _listaCFDI = _listaCFDI.OrderByDescending(s => s.Fecha);
                procedenciaModel.comprobantesPagos = _listaCFDI;
            }
            return procedenciaModel;
        }

        #region Dispose Method

        public void Dispose()
        {
            if (_listaCFDI != null)
            {
                _listaCFDI.ToList().Clear();
                _listaCFDI = null;
            }

            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
        #endregion
    }
}
