/*
 * Builds withholding-certificate report parameters. The constructor creates one adapter per data
 * section over a shared connection. get bulk-loads the ten section adapters, then walks the
 * certificates and attaches to each one the sections found for its UUID before wrapping it in a
 * ParametrosRetencionReporte. The private extraer helpers each forward one UUID to one adapter's
 * extraerQuick, so they rely on get having run loadAll first. The adapters are created once and
 * reused by every get call. The issuer, receiver and stamp adapters serve separate public lookups
 * that choose between a quick and a slow path.
 */
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using System.Collections.Generic;
using Reporteador.src.Mapping;
using System.Data;
using System;
using System.Collections;
using Reporteador.src.Parametros;
using Common.src.Model;
using Reporteador.src.Impl.Adaptadores.Retenciones;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Common.src.Model.Retencion;
using System.Linq;
using System.Runtime;
using Common.src.Enum;

namespace Reporteador.src.Impl.Facade.FacadeRetencion
{
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
    /// <summary>
    /// Enriches each withholding certificate with its period, totals and complement sections,
    /// looked up by UUID from data preloaded through the adapters.
    /// </summary>
    public class MappingReporteRetencion : IMappingReporte
    {
        /// <summary>
        /// Enumerated once per get call. If the caller passed a deferred sequence, each get call
        /// evaluates it again.
        /// </summary>
        IEnumerable<RetencionModel> _retenciones;
        /// <summary>
        /// The ten section adapters, from this one through _interesesHipotecariosAdapter, are each
        /// loaded in get and then queried per UUID.
        /// </summary>
        TotalesRetencionAdapter _totalesRetencionAdapter;
        PeriodoAdapter _periodoAdapter;
        /// <summary>
        /// Kept only to hand to the adapters in the constructor. No other member of this class
        /// reads it.
        /// </summary>
        IDbConnection _connection;
        TipoProcedencia _TipoProcedencia;
        EmisorAdapter _emisor;
        ReceptorAdapter _receptor;
        TimbreFiscalAdapter _timbreFiscal;
        DividendosAdapter _dividendoAdapter;
        PremiosAdapter _premiosAdapter;
        OperacionesConDerivadosAdapter _operacionesConDerivadosAdapter;
        InteresesAdapter _interesesAdapter;
        EnajenacionAdapter _enajenacionAdapter;
        ArrendamientoEnFideicomisoAdapter _arrendamientoEnFideicomisoAdapter;
        ServiciosPlataformasTecnologicasAdapter _serviciosPlataformasTecnologicasAdapter;
        InteresesHipotecariosAdapter _interesesHipotecariosAdapter;
        List<string> _listaComplementos;
        /// <summary>
        /// The adapters share one connection, configuration, source type and search parameters. The
        /// connection is not opened or closed here.
        /// </summary>
        public MappingReporteRetencion(IEnumerable<RetencionModel> retencion, IDbConnection connection, TipoProcedencia TipoProcedencia, Configuracion configuracion, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, List<string> listaComplementos)
        {
            // No argument is checked here, so a null certificate sequence surfaces only later,
            // when get enumerates it.
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _retenciones = retencion;

            // Passed through unchanged to the builder in get.
            _listaComplementos = listaComplementos;


            // The issuer, receiver and stamp adapters are used only by the public adaptar methods.
            // get never calls them.
            _emisor = new EmisorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);

            _periodoAdapter = new PeriodoAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _totalesRetencionAdapter = new TotalesRetencionAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _dividendoAdapter = new DividendosAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _interesesAdapter = new InteresesAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _premiosAdapter = new PremiosAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _arrendamientoEnFideicomisoAdapter = new ArrendamientoEnFideicomisoAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _enajenacionAdapter = new EnajenacionAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _operacionesConDerivadosAdapter = new OperacionesConDerivadosAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _serviciosPlataformasTecnologicasAdapter = new ServiciosPlataformasTecnologicasAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
            _interesesHipotecariosAdapter = new InteresesHipotecariosAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL, null);
        }

        /// <summary>
        /// Leaves the adapters and the connection as they are and releases only the certificate
        /// reference. A later get call still runs all ten loadAll calls and then throws at the
        /// foreach.
        /// </summary>
        public void Dispose()
        {
            // ToList makes a new list, so Clear empties only that copy. The effect is that the
            // reference is dropped.
            if (this._retenciones != null)
            {
                this._retenciones.ToList().Clear();
                this._retenciones = null;
            }

            // Forces a full blocking collection on every dispose. That can be costly when reports
            // are generated repeatedly.
            GC.WaitForPendingFinalizers();
            // GC.Collect(2) collects generation 2 and every younger generation. Because
            // WaitForPendingFinalizers runs before it, finalizers queued by this collection are
            // not waited for.
            GC.Collect(2);
        }
        /// <summary>
        /// Each call reloads all ten adapters and rebuilds the list. Calling get twice does the
        /// loading twice and assigns the sections again onto the same certificate objects.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();

            List<ParametrosRetencionReporte> lParametrosRetencionReportes = new List<ParametrosRetencionReporte>();

            // Each loadAll runs before the loop so the extraerQuick calls below can answer from
            // what was loaded.
            _periodoAdapter.loadAll();
            // All ten loads run even when the certificate sequence is empty, so the database work
            // happens regardless of how many certificates there are.
            _totalesRetencionAdapter.loadAll();
            _dividendoAdapter.loadAll();
            _interesesAdapter.loadAll();
            _premiosAdapter.loadAll();
            _arrendamientoEnFideicomisoAdapter.loadAll();
            _enajenacionAdapter.loadAll();
            _operacionesConDerivadosAdapter.loadAll();
            _serviciosPlataformasTecnologicasAdapter.loadAll();
            _interesesHipotecariosAdapter.loadAll();

            // Throws if the retentions are null, which includes after Dispose has set them to
            // null.
            foreach (RetencionModel retencion in _retenciones)
            {
                // One wrapper is created per certificate, so the output list has the same count
                // and order as the input sequence.
                ParametrosRetencionReporte parametrosRetencion = new ParametrosRetencionReporte();
                // The certificate object is mutated in place, so the caller's model also gets the
                // attached sections.
                parametrosRetencion.Retencion = retencion;

                //adapters
                
                PeriodoModel periodo = extraerPeriodo(retencion.UUID);
                // All ten lookups use the same UUID, and whatever value the certificate holds,
                // including null, is passed straight to the adapters.
                TotalesRetencionModel totalesRetencion = extrarTotales(retencion.UUID);
                DividendoModel dividendo = extraerDividendos(retencion.UUID);
                InteresModel intereses = extraerIntereses(retencion.UUID);
                PremioModel premios = extraerPremios(retencion.UUID);
                EnajenacionModel enajenacion = extraerEnajenacion(retencion.UUID);
                ArrendamientoEnFideicomisoModel arrendamiento = extraerArrendamientoEnFideicomiso(retencion.UUID);
                OperacionesConDerivadosModel operaciones = extraerOperacionesConDerivados(retencion.UUID);
                ServiciosPlataformasTecnologicaModel servicios = extraerServiciosPlataformasTecnologicas(retencion.UUID);
                InteresesHipotecariosModel interesesH = extraerInteresesHipotecarios(retencion.UUID);

                // A section with no data leaves the model's existing value untouched instead of
                // clearing it.
                if (periodo != null)
                {
                    retencion.Periodo = periodo;
                }
                if (totalesRetencion != null)
                {
                    retencion.TotalesRetencion = totalesRetencion;
                }
                // Example: if only the period, totals and dividends adapters return data for a
                // UUID, exactly those three properties change and the other seven keep their prior
                // values.
                if (dividendo != null)
                {
                    retencion.Dividendos = dividendo;
                }
                if (intereses != null)
                {
                    retencion.Intereses = intereses;
                }
                if (premios != null)
                {
                    retencion.Premios = premios;
                }
                // The assignments come in a different order from the lookups above. Each property
                // is set independently, so the order has no effect on the result.
                if (operaciones != null)
                {
                    retencion.OperacionesConDerivados = operaciones;
                }
                if (enajenacion != null)
                {
                    retencion.Enajenacion = enajenacion;
                }
                if (arrendamiento != null)
                {
                    retencion.ArrendamientoEnFideicomiso = arrendamiento;
                }
                if (servicios != null)
                {
                    retencion.ServiciosPlataformasTecnologicas = servicios;
                }
                if (interesesH != null)
                {
                    retencion.InteresesHipotecarios = interesesH;
                }

                
                // The wrapper holds a reference to the certificate, so it would reflect the
                // attached sections even if it were added before the assignments.
                lParametrosRetencionReportes.Add(parametrosRetencion);
                
            }
            // An empty input sequence still gives the builder an empty list, not null.
            parametrosReporteBuilder.ParametrosRetenciones = lParametrosRetencionReportes;
            // The complement list goes to the builder as the same reference that was given to the
            // constructor.
            parametrosReporteBuilder.ListaComplementosRetencion = _listaComplementos;
            // A new builder is returned on every call, so callers never share one builder between
            // get calls.
            return parametrosReporteBuilder;
        }

        /// <summary>
        /// This helper and each one below forwards the UUID to one adapter's extraerQuick and
        /// returns the result unchanged. A null from the adapter comes back as is, and get treats
        /// it as no data for that section.
        /// </summary>
        TotalesRetencionModel extrarTotales(string uuid)
        {
            // The null initializer is overwritten on the next line, so the value returned is
            // always the adapter's.
            TotalesRetencionModel retencionModel = null;
            retencionModel = _totalesRetencionAdapter.extraerQuick(uuid);
            return retencionModel;
        }

        DividendoModel extraerDividendos(string uuid)
        {
            DividendoModel retencionModel = null;
            retencionModel = _dividendoAdapter.extraerQuick(uuid);
            return retencionModel;
        }

        InteresModel extraerIntereses(string uuid)
        {
            InteresModel retencionModel = null;
            retencionModel = _interesesAdapter.extraerQuick(uuid);
            return retencionModel;
        }

        PremioModel extraerPremios(string uuid)
        {
            PremioModel  retencionModel = null;
            retencionModel = _premiosAdapter.extraerQuick(uuid);
            return retencionModel;
        }
        EnajenacionModel extraerEnajenacion(string uuid)
        {
            EnajenacionModel retencionModel = null;
            retencionModel = _enajenacionAdapter.extraerQuick(uuid);
            return retencionModel;
        }

        ServiciosPlataformasTecnologicaModel extraerServiciosPlataformasTecnologicas(string uuid)
        {
            ServiciosPlataformasTecnologicaModel retencionModel = null;
            retencionModel = _serviciosPlataformasTecnologicasAdapter.extraerQuick(uuid);
            return retencionModel;
        }


        /// <summary>
        /// Like the other helpers, this one gives a correct answer only after get has called
        /// loadAll on its adapter.
        /// </summary>
        InteresesHipotecariosModel extraerInteresesHipotecarios(string uuid)
        {
            InteresesHipotecariosModel retencionModel = null;
            retencionModel =  _interesesHipotecariosAdapter.extraerQuick(uuid);
            return retencionModel;
        }
        OperacionesConDerivadosModel extraerOperacionesConDerivados(string uuid)
        {
            OperacionesConDerivadosModel retencionModel = null;
            retencionModel =  _operacionesConDerivadosAdapter.extraerQuick(uuid);
            return retencionModel;
        }

        ArrendamientoEnFideicomisoModel extraerArrendamientoEnFideicomiso(string uuid)
        {
            ArrendamientoEnFideicomisoModel retencionModel = null;
            retencionModel = _arrendamientoEnFideicomisoAdapter.extraerQuick(uuid);
            return retencionModel;
        }

        /// <summary>
        /// get calls this lookup first, but it needs _periodoAdapter.loadAll to have run just like
        /// the others do.
        /// </summary>
        PeriodoModel extraerPeriodo(string uuid)
        {
            PeriodoModel retencionModel = null;
            retencionModel = _periodoAdapter.extraerQuick(uuid);
            return retencionModel;
        }


        /// <summary>
        /// The quick path uses extraerQuick and the slow path uses extraerSlow on the same adapter.
        /// Quick is the default.
        /// </summary>
        public Common.src.Model.EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            Common.src.Model.EmisorModel emisorModel = null;
            // Example: adaptarEmisor(uuid) uses the default true and calls extraerQuick, while
            // adaptarEmisor(uuid, false) calls extraerSlow.
            if (isQuick)
            {
                // This class never calls loadAll on the issuer, receiver or stamp adapters, so
                // their quick path runs without any preceding load made here.
                emisorModel = _emisor.extraerQuick(uuid);
            }
            else
            {
                emisorModel = _emisor.extraerSlow(uuid);
            }
            return emisorModel;
        }
        /// <summary>
        /// The quick/slow choice is handled the same way as in adaptarEmisor, on the receiver
        /// adapter.
        /// </summary>
        public Common.src.Model.ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            Common.src.Model.ReceptorModel receptorModel = null;
            // The UUID is not checked here; it goes straight to whichever path the flag selects.
            if (isQuick)
            {
                receptorModel = _receptor.extraerQuick(uuid);
            }
            else
            {
                receptorModel = _receptor.extraerSlow(uuid);
            }
            return receptorModel;
        }

        /// <summary>
        /// The quick/slow choice is handled the same way as in adaptarEmisor, on the stamp adapter.
        /// </summary>
        public Common.src.Model.TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            Common.src.Model.TimbreFiscalModel timbreModel = null;
            if (isQuick)
            {
                // This method returns null only when the chosen adapter call returns null. No
                // default model is created here.
                timbreModel = _timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                timbreModel = _timbreFiscal.extraerSlow(uuid);
            }
            return timbreModel;
        }
    }
}
