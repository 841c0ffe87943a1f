/*
 * Serves perception report data for one origin. loadAll pulls perception headers, perception
 * details, overtime, severance, retirement and share-title rows, one query each, filtered by the
 * search parameters; the extraer methods then slice those cached sets per receipt. The constructor
 * only converts the origin and wires services, falling back to instances built on the connection
 * and configuration, so loadAll must run before any extraer call. extraer hands matching to the
 * perception service and then groups the result; the other extraer methods filter the caches in
 * memory by UUID. getEncabezados queries the service directly and needs no prior load.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.Servicio.NominaService.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Reporteador.src.Impl.Adaptadores.Nomina._12
{
    public class PercepcionAdapter : IDisposable
    {

        private readonly IPercepcionesService _percepcionesService;
        private readonly IPercepcionService _percepcionService;
        private IEnumerable<PercepcionModel> _percepcion;
        private IEnumerable<HorasExtraModel> _horasExtra;
        private IEnumerable<SeparacionIndemnizacionModel> _separacionIndemnizacions;
        private IEnumerable<JubilacionPensionRetiroModel> _jubilacionPensionRetiros;
        private IEnumerable<AccionTituloModel> _accionTitulos;
        private IEnumerable<PercepcionesModel> _percepciones;
        private readonly IHorasExtraService _horasExtraService;

        /// <summary>
        /// Replaced on every extraerHorasExtra call and returned directly, so the caller holds the
        /// same list object until the next call.
        /// </summary>
        private List<HorasExtraModel> _horasExtraModel;

        private string _tipoProcedencia;

        private readonly Configuracion configuracion;
        /// <summary>
        /// Passed to every loadAll query and to getEncabezados.
        /// </summary>
        private readonly ParametrosBusquedaSQL parametrosBusquedaSQL;
        private readonly ISeparacionIndemnizacionService _separacionIndemnizacionService;
        private readonly IJubilacionPensionRetiroService _jubilacionPensionRetiroService;
        private readonly IAccionesOTitulosService _accionesOTitulosService;

        public PercepcionAdapter(
            IDbConnection connection,
            TipoProcedencia tipoProcedencia,
            Configuracion configuracion,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IPercepcionesService percepcionesService = null,
            IPercepcionService percepcionService = null,
            IHorasExtraService horasExtraService = null,
            ISeparacionIndemnizacionService separacionIndemnizacionService = null,
            IAccionesOTitulosService accionesOTitulosService = null,
            IJubilacionPensionRetiroService jubilacionPensionRetiroService = null
            )
        {
            // This converted origin string is the one filter shared by loadAll, getEncabezados and
            // extraer.
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
            _percepcionesService = percepcionesService != null ? percepcionesService : new PercepcionesService(connection, configuracion);
            _percepcionService = percepcionService != null ? percepcionService : new PercepcionService(connection, configuracion);
            _horasExtraService = horasExtraService != null ? horasExtraService : new HorasExtraService(connection, configuracion);
            _jubilacionPensionRetiroService = jubilacionPensionRetiroService != null ? jubilacionPensionRetiroService : new JubilacionPensionRetiroService(connection, configuracion);
            _accionesOTitulosService = accionesOTitulosService != null ? accionesOTitulosService : new AccionesOTitulosService(connection, configuracion);
            _separacionIndemnizacionService = separacionIndemnizacionService != null ? separacionIndemnizacionService : new SeparacionIndemnizacionService(connection, configuracion);

            this.configuracion = configuracion;
            this.parametrosBusquedaSQL = parametrosBusquedaSQL;
        }

        /// <summary>
        /// Must run before the extraer methods. Until then the cached sets are null, and the UUID
        /// filters would throw ArgumentNullException from Where. Calling it again replaces every
        /// cached set with fresh query results.
        /// </summary>
        public void loadAll()
        {
            _percepciones = _percepcionesService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _percepcion = _percepcionService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _horasExtra = _horasExtraService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _separacionIndemnizacions = _separacionIndemnizacionService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _jubilacionPensionRetiros = _jubilacionPensionRetiroService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
            _accionTitulos = _accionesOTitulosService.getAllProcedenciaCFDIFull(_tipoProcedencia, parametrosBusquedaSQL);
        }

        public IEnumerable<PercepcionReporteModel> getEncabezados(TipoclaveNomina tipoclaveNomina)
        {
            // The flag is false only for CLAVE_INTERNA and true for every other key type; results
            // are requested in ascending order.
            bool operacion = true;
            if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA) {
                operacion = false;
            } else
            {
                operacion = true;
            }
            return _percepcionService.findAllProcedenciaReporteClaveFull(_tipoProcedencia, operacion, parametrosBusquedaSQL, "ASC");
        }

        public IEnumerable<PercepcionReporteModel> extraer(string idNomina, string uuid, TipoclaveNomina tipoclaveNomina)
        {
            IEnumerable<PercepcionReporteModel> response = null;
            IEnumerable<PercepcionModel> percepcions;
            try
            {
 
                // The service receives both the header and detail caches and returns the rows for
                // this payroll and UUID; a null result leaves response null.
                percepcions = _percepcionService.getListWhereUUIDAndIdGuidAndTipoProcedencia(_percepciones, _percepcion, idNomina, uuid, _tipoProcedencia);
                if (percepcions != null)
                {
                    // CLAVE_INTERNA merges rows that share a Clave, and every other key type
                    // merges rows that share a TipoPercepcion. Each group keeps the first row's
                    // type, Clave and both Guid ids, sums the taxed and exempt amounts, and takes
                    // UUID and origin from the arguments. For example, two rows with Clave 010 and
                    // taxed amounts of 100 and 50 become one row taxed at 150.
                    if (tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                    {
                        // The grouping is not materialized, so it runs when the caller enumerates
                        // response, outside this try block, and runs again on each enumeration.
                        response = percepcions
                            .GroupBy(l => l.Clave)
                           .Select(s => new PercepcionReporteModel
                           {
                               TipoPercepcion = s.First().TipoPercepcion,
                               Concepto = s.First().Concepto,
                               Clave = s.First().Clave,
                               ImporteGravado = s.Sum(c => c.ImporteGravado),
                               ImporteExento = s.Sum(c => c.ImporteExento),
                               IdGuidPercepcion = s.First().IdGuidPercepcion,
                               UUID = uuid,
                               IdGuidPercepciones = s.First().IdGuidPercepciones,
                               Procedencia = _tipoProcedencia
                           });
                    }
                    else
                    {
                        // When grouping by type, the concept is taken from the type code of the
                        // first row, not from its stored concept.
                        response = percepcions
                            .GroupBy(l => l.TipoPercepcion)
                           .Select(s => new PercepcionReporteModel
                           {
                               TipoPercepcion = s.First().TipoPercepcion,
                               Concepto = TipoPercecipciones.parse(s.First().TipoPercepcion),
                               Clave = s.First().Clave,
                               ImporteGravado = s.Sum(c => c.ImporteGravado),
                               ImporteExento = s.Sum(c => c.ImporteExento),
                               IdGuidPercepcion = s.First().IdGuidPercepcion,
                               UUID = uuid,
                               IdGuidPercepciones = s.First().IdGuidPercepciones,
                               Procedencia = _tipoProcedencia
                           });
                    }
                    // Nulling the local does not release the rows, because the unmaterialized
                    // query in response still references the sequence.
                    percepcions = null;
               }

            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }
        /// <summary>
        /// Filters the overtime rows cached by loadAll using ordinal string equality on UUID, and
        /// materializes the result.
        /// </summary>
        public IEnumerable<HorasExtraModel> extraerHorasExtra(string idNomina, string uuid)
        {
            // The filtered list replaces this empty one on success; if the filter throws, the
            // field keeps the empty list.
            _horasExtraModel = new List<HorasExtraModel>();
            try
            {
                _horasExtraModel = _horasExtra
                .Where(x => x.UUID == uuid)
                .ToList();
            }
            catch (Exception)
            {
                throw;
            }
            return _horasExtraModel;
        }
        /// <summary>
        /// Matches the cached severance rows on UUID and returns a new list, so adding or removing
        /// items does not change the cache.
        /// </summary>
        public IEnumerable<SeparacionIndemnizacionModel> extraerSeparacionIndemnizacion(string idNomina, string uuid)
        {
            IEnumerable<SeparacionIndemnizacionModel> response;
            try
            {
                response = _separacionIndemnizacions
                .Where(x => x.UUID == uuid)
                .ToList();
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Matches the retirement rows cached by loadAll on UUID; a UUID with no rows yields an
        /// empty list, not null.
        /// </summary>
        public IEnumerable<JubilacionPensionRetiroModel> extraerJubilacionPensionRetiro(string idNomina, string uuid)
        {
            IEnumerable<JubilacionPensionRetiroModel> response;
            try
            {
                response = _jubilacionPensionRetiros
                .Where(x => x.UUID == uuid)
                .ToList();
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Matches the share-title rows cached by loadAll on UUID and copies them into a new list.
        /// </summary>
        public IEnumerable<AccionTituloModel> extraerAccionTitulo(string idNomina, string uuid)
        {
            IEnumerable<AccionTituloModel> response;
            try
            {
                response = _accionTitulos
                .Where(x => x.UUID == uuid)
                .ToList();
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Only the perception header, perception detail and overtime sets are dropped, and only
        /// when both perception sets are loaded; the severance, retirement and share-title caches
        /// stay referenced. After Dispose, loadAll must run again before extraer or
        /// extraerHorasExtra.
        /// </summary>
        public void Dispose()
        {           
            if (_percepcion != null && _percepciones != null) {
                _percepcion.ToList().Clear();
                _percepciones.ToList().Clear();
                _horasExtra.ToList().Clear();
                _percepcion = null;
                _percepciones = null;
                _horasExtra = null;
            }

      }
   }
}
