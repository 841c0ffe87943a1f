/*
 * Builds the payroll 1.2 report rows. get first asks the payroll service for the payroll
 * complements of the given receipts and origin and fails if there are none, then runs the
 * complete-report mapping once to find each receipt by UUID. Six adapters (employer, employee,
 * perceptions, deductions, other payments, disabilities) each load with loadAll before the loop,
 * which pulls each payroll's parts from them by payroll id and UUID and attaches them to the
 * payroll model. Afterwards the builder receives the rows, the key type, the output path and the
 * headers of the four column groups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Adaptadores.Nomina._12;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;
using NominaModel = Common.src.Model.Nomina._1_2.NominaModel;

namespace Reporteador.src.Impl.Mapping.Reportes_V33
{
    /// <summary>
    /// Data of the payroll 1.2 report: one row per stored payroll complement of the given
    /// receipts, with the receipt as the complete report maps it, the employer and employee, the
    /// perceptions, deductions, other payments and disabilities, plus the column headers of those
    /// four groups for the search (by SAT key or by the issuer's own key, per tipoclaveNomina).
    /// </summary>
    public class MappingReporteNomina12V3 : IMappingReporte
    {
        /// <summary>
        /// Complete-report mapping over the same receipts, used only to supply the receipt part of
        /// each row.
        /// </summary>
        private readonly IMappingReporte _completo;
        private readonly IEnumerable<ComprobanteModel> _comprobantes;
        private readonly TipoProcedencia _tipoProcedencia;
        /// <summary>
        /// Passed to the perception and deduction extraction and to every header query, and copied
        /// to the builder so the writer knows which key the headers carry.
        /// </summary>
        private readonly TipoclaveNomina _tipoclaveNomina;
        private readonly ParametrosBusquedaSQL _parametrosBusquedaSQL;
        private readonly Negocio.src.Contratos.Nomina.Nomina12.INominaService _nominaService;
        private readonly PatronAdapter _patronAdapter;
        private readonly EmpleadoAdapter _empleadoAdapter;
        private readonly PercepcionAdapter _percepcionAdapter;
        private readonly DeduccionAdapter _deduccionAdapter;
        private readonly OtrosPagosAdapter _otrosPagosAdapter;
        private readonly IncapacidadesAdapter _incapacidadesAdapter;

        /// <summary>
        /// Output path; only copied into the builder for the writer.
        /// </summary>
        public string PathFull { get; }

        public MappingReporteNomina12V3(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia tipoProcedencia,
            TipoclaveNomina tipoclaveNomina, int totalCFDIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, string pathFull,
            IProcedenciaFactory comprobanteFactory = null)
        {
            _comprobantes = comprobantes;
            _tipoProcedencia = tipoProcedencia;
            _tipoclaveNomina = tipoclaveNomina;
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            PathFull = pathFull;
            // Shares the connection, receipts and search parameters, so the receipt part comes
            // from the same search as the payroll rows.
            _completo = new MappingReporteCompletoV3(connection, comprobantes, tipoProcedencia, totalCFDIS, configuracion, parametrosBusquedaSQL, comprobanteFactory);
            _nominaService = new Negocio.Servicio.NominaService.Nomina12.NominaService(connection, configuracion);
            _patronAdapter = new PatronAdapter(connection, tipoProcedencia, configuracion, parametrosBusquedaSQL);
            _empleadoAdapter = new EmpleadoAdapter(connection, tipoProcedencia, configuracion, parametrosBusquedaSQL);
            _percepcionAdapter = new PercepcionAdapter(connection, tipoProcedencia, configuracion, parametrosBusquedaSQL);
            _deduccionAdapter = new DeduccionAdapter(connection, tipoProcedencia, configuracion, parametrosBusquedaSQL);
            _otrosPagosAdapter = new OtrosPagosAdapter(connection, tipoProcedencia, configuracion, parametrosBusquedaSQL);
            _incapacidadesAdapter = new IncapacidadesAdapter(connection, tipoProcedencia, configuracion, parametrosBusquedaSQL);
        }

        public ParametrosReporteBuilder get()
        {
            // The ?. and the check below treat a null result and an empty one alike: both end get
            // with an exception.
            var nominas = _nominaService.getAllWhereListUUIDAndTipoProcedencia(_comprobantes, _tipoProcedencia, _parametrosBusquedaSQL)?.ToList();
            if (nominas == null || nominas.Count <= 0)
            {
                throw new Exception("No se encontró información para generar el reporte de nómina 1.2");
            }

            // Indexes the complete rows by UUID; when one receipt gives several rows, First keeps
            // the first, so duplicates never make ToDictionary fail. Example: rows for A, A, B
            // give two entries, A and B.
            var comprobantes = _completo.get().ParametrosReporteCompleto.GroupBy(c => c.Comprobante.UUID).ToDictionary(g => g.Key, g => g.First().Comprobante);
            // Each adapter is loaded once here, before the loop extracts from it per payroll.
            _patronAdapter.loadAll();
            _empleadoAdapter.loadAll();
            _percepcionAdapter.loadAll();
            _deduccionAdapter.loadAll();
            _otrosPagosAdapter.loadAll();
            _incapacidadesAdapter.loadAll();

            var parametrosReporteBuilder = new ParametrosReporteBuilder();
            var lista = new List<ParametrosReporteNomina>();
            foreach (NominaModel nomina in nominas)
            {
                // The pair of payroll id and receipt UUID identifies one payroll complement of one
                // receipt for every adapter lookup.
                string uuid = nomina.UUID;
                string idNomina = nomina.IdGuidNomina;
                nomina.Emisor = _patronAdapter.extraer(idNomina, uuid);
                nomina.Receptor = _empleadoAdapter.extraer(idNomina, uuid);
                // A null result becomes an empty sequence, so perceptions, deductions, other
                // payments and disabilities can always be enumerated; overtime, subsidy and
                // compensation stay null when absent.
                nomina.Percepciones.PercepcionesReporte = _percepcionAdapter.extraer(idNomina, uuid, _tipoclaveNomina) ?? Enumerable.Empty<Common.src.Model.Nomina._1_2.Reportes.PercepcionReporteModel>();
                nomina.HorasExtras = _percepcionAdapter.extraerHorasExtra(idNomina, uuid)?.ToList();
                nomina.Deducciones.DeduccionModel = _deduccionAdapter.extraer(idNomina, uuid, _tipoclaveNomina) ?? Enumerable.Empty<Common.src.Model.Nomina._1_2.DeduccionModel>();
                nomina.OtrosPagos = _otrosPagosAdapter.extraer(idNomina, uuid) ?? Enumerable.Empty<Common.src.Model.Nomina._1_2.OtroPagoModel>();
                nomina.SubsidioAlEmpleoModel = _otrosPagosAdapter.extraerSubsidio(idNomina, uuid);
                nomina.CompensacionSaldosFavorModel = _otrosPagosAdapter.extraerCompensacion(idNomina, uuid);
                nomina.Incapacidades = _incapacidadesAdapter.extraer(idNomina, uuid) ?? Enumerable.Empty<Common.src.Model.Nomina._1_2.IncapacidadModel>();

                ComprobanteModel comprobante;
                // A payroll whose UUID has no complete row still gets a row, with an empty receipt
                // model, so its payroll data is not dropped.
                comprobantes.TryGetValue(uuid, out comprobante);
                lista.Add(new ParametrosReporteNomina { Comprobante = comprobante ?? new ComprobanteModel(), Nomina12 = nomina });
            }

            parametrosReporteBuilder.ParametrosReporteNomina = lista;
            parametrosReporteBuilder.TipoclaveNomina = _tipoclaveNomina;
            parametrosReporteBuilder.PathFull = PathFull;
            // When an adapter returns null headers, the builder's existing value is kept; the same
            // holds for the three groups below.
            parametrosReporteBuilder.PercepcionesEncabezados12 = _percepcionAdapter.getEncabezados(_tipoclaveNomina)?.ToList() ?? parametrosReporteBuilder.PercepcionesEncabezados12;
            // The key strings are taken from the perception headers as finally set above, so they
            // follow whichever list was kept.
            parametrosReporteBuilder.PercepcionesEncabezados12String = parametrosReporteBuilder.PercepcionesEncabezados12.Select(p => p.Clave).ToList();
            parametrosReporteBuilder.DeduccionesEncabezados12 = _deduccionAdapter.getEncabezados(_tipoclaveNomina)?.ToList() ?? parametrosReporteBuilder.DeduccionesEncabezados12;
            parametrosReporteBuilder.OtrosPagosEncabezados12 = _otrosPagosAdapter.getEncabezados(_tipoclaveNomina)?.ToList() ?? parametrosReporteBuilder.OtrosPagosEncabezados12;
            parametrosReporteBuilder.IncapacidadesEncabezados12 = _incapacidadesAdapter.getEncabezados(_tipoclaveNomina)?.ToList() ?? parametrosReporteBuilder.IncapacidadesEncabezados12;
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// Releases the complete mapping and the six adapters created in the constructor.
        /// </summary>
        public void Dispose()
        {
            _completo.Dispose();
            _patronAdapter.Dispose();
            _empleadoAdapter.Dispose();
            _percepcionAdapter.Dispose();
            _deduccionAdapter.Dispose();
            _otrosPagosAdapter.Dispose();
            _incapacidadesAdapter.Dispose();
        }
    }
}
