/*
 * Manages retention records for the business layer over a set of repositories that share one
 * database connection and configuration. Adds, lookups, counts and searches go only through the
 * retention repository. Search results are mapped from entities to RetencionModel by mapping
 * extensions, and paging is applied in memory after the full query returns. The delete methods
 * call the detail repositories one by one with the same key and call the retention repository
 * last. Related-CFDI queries and updates are refused with NotSupportedException.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.src.Repositorios.Retencion;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos.Listados;
using Negocio.src.Mapping.Retencion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using entiti_cfdi = Common.src.Entidades;
using ents_Ret = Common.src.Entidades.Retenciones;

namespace Negocio.src.Servicio.Listados
{
    public class RetencionService : IRetencionService
    {
        #region variables

        /// <summary>
        /// Main repository: every add, find and count in this class goes through it, and each
        /// delete method calls it last.
        /// </summary>
        private IRetencionRepository _retencionRepository;
        private readonly IPeriodoRepository _periodoRepository;
        private readonly IDividendoRepository _dividendosRepository;
        private readonly ITotalesRetencionRepository _totalesRepository;
        private readonly ITotalesRetencionImpuestoRetenidoRepository _totalesRetenidoRepository;
        private readonly IArrendamientoEnFideicomisoRepository _arrendamientoEnFideicomisoRepository;
        private readonly IPremioRepository _premioRepository;
        private readonly IInteresRepository _interesRepository;
        private readonly IInteresesHipotecariosRepository _interesesHipotecariosRepository;
        private readonly IEnajenacionRepositoy _enajenacionRepository;
        private readonly IServiciosPlataformasTecnologicasRepository _serviciosPlataformasTecnologicasRepository;
        private readonly IDetallesDelServicioRepository _detallesDelServicioRepository;
        #endregion variables

        #region constructores
        /// <summary>
        /// Any repository left null is built here from validarConexion(connection) and
        /// configuracion, so a default caller needs only the connection and configuration. A caller
        /// that passes its own repository gets that instance as is, and its connection is then not
        /// used for that field.
        /// </summary>
        public RetencionService(IDbConnection connection, Configuracion configuracion, IRetencionRepository retencionRepository = null,
            ITotalesRetencionImpuestoRetenidoRepository totalImpuestoRepository = null,
            ITotalesRetencionRepository totalRepository = null,
            IDividendoRepository dividendoRepository = null,
            IPeriodoRepository peridoRepository = null,
            IInteresRepository interesRepository = null,
             IArrendamientoEnFideicomisoRepository arrendamientoEnFideicomisoRepository = null,
            IPremioRepository premioRepository = null,
            IEnajenacionRepositoy enajenacionRepository = null,
            IServiciosPlataformasTecnologicasRepository serviciosPlataformasTecnologicasRepository = null,
            IDetallesDelServicioRepository detallesDelServicioRepository = null,
            IInteresesHipotecariosRepository interesesHipotecariosRepository = null)
        {
            // validar si el repositorio es nulo la se inicaliza sino solo se adigna
            _retencionRepository = retencionRepository is null ? new RetencionRepository(ConexionDbUtils.validarConexion(connection), configuracion) : retencionRepository;
            // validar si el repositorio es nulo la se inicaliza sino solo se adigna
            _totalesRepository = totalRepository is null ? new TotalesRetencionRepository(ConexionDbUtils.validarConexion(connection), configuracion) : totalRepository;
            // validar si el repositorio es nulo la se inicaliza sino solo se adigna
            _periodoRepository = peridoRepository is null ? new PeriodoRepository(ConexionDbUtils.validarConexion(connection), configuracion) : peridoRepository;

            // The remaining repositories follow the same pattern: a concrete instance is created
            // only when the matching argument is null.
            _dividendosRepository = dividendoRepository is null ? new DividendoRepository(ConexionDbUtils.validarConexion(connection), configuracion) : dividendoRepository;

            _enajenacionRepository = enajenacionRepository is null ? new EnajenacionRepositoy(ConexionDbUtils.validarConexion(connection), configuracion) : enajenacionRepository;
            _premioRepository = premioRepository is null ? new PremioRepository(ConexionDbUtils.validarConexion(connection), configuracion) : premioRepository;
            _interesRepository = interesRepository is null ? new InteresRepository(ConexionDbUtils.validarConexion(connection), configuracion) : interesRepository;
            _interesesHipotecariosRepository = interesesHipotecariosRepository is null ? new InteresesHipotecariosRepository(ConexionDbUtils.validarConexion(connection), configuracion) : interesesHipotecariosRepository;
            _arrendamientoEnFideicomisoRepository = arrendamientoEnFideicomisoRepository is null ? new ArrendamientoEnFideicomisoRepository(ConexionDbUtils.validarConexion(connection), configuracion) : arrendamientoEnFideicomisoRepository;

            _detallesDelServicioRepository = detallesDelServicioRepository is null ? new DetallesDelServicioRepository(ConexionDbUtils.validarConexion(connection), configuracion) : detallesDelServicioRepository;

            _serviciosPlataformasTecnologicasRepository = serviciosPlataformasTecnologicasRepository is null ? new ServiciosPlataformasTecnologicasRepository(ConexionDbUtils.validarConexion(connection), configuracion) : serviciosPlataformasTecnologicasRepository;

            _totalesRetenidoRepository = totalImpuestoRepository is null ? new TotalesRetencionImpuestoRetenidoRepository(ConexionDbUtils.validarConexion(connection), configuracion) : totalImpuestoRepository;
        }

        #endregion constructores
        #region metodos
        /// <summary>
        /// Fails fast on null before any repository call and returns whatever integer the
        /// repository's add returns.
        /// </summary>
        public int add(entiti_cfdi.Retencion value)
        {
            if (value is null)
                throw new ArgumentNullException(nameof(value));
            return _retencionRepository.add(value);
        }


        /// <summary>
        /// Unlike add, this method never throws. Any exception from the body or from the repository
        /// is logged together with the UUID and path read at the start, and the method then returns
        /// 0. A caller can therefore recognise a failed insert only by the 0.
        /// </summary>
        public async Task<int> addAsync(entiti_cfdi.Retencion value)
        {
            int id = 0;
            string uuid = "";
            string url = "";
            try
            {
                // UUID and Path are copied into locals so the catch block can still write them to
                // the log.
                uuid = value.UUID;
                url = value.Path;
                if (value is null)
                {
                    throw new ArgumentNullException("Retención nulo");
                }

                id = await _retencionRepository.addAsync(value);
            }
            catch (Exception ex)
            {
                // Logged through LogError but tagged with TipoLog.LOG_INFO.
                LoggerService.LogError($" UUID = {uuid} | Path = {url} | {ex.Message} ", TipoLog.LOG_INFO);
            }
            return id;
        }
        public int count(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            int count = 0;
            // Counts through countWHereFull using only the search parameters. orderBy is accepted
            // but not passed on.
            count = _retencionRepository.countWHereFull(ParametrosBusquedaSQL);
            return count;
        }
        public bool delete(string uuid)
        {
            return _retencionRepository.delete(uuid);
        }

        /// <summary>
        /// Calls deleteAll on the detail repositories first and on the retention repository last.
        /// Each call overwrites completado, so the result reports only the final call on the
        /// retention repository. A failure in an earlier repository does not change it. Keep the
        /// retention repository last when adding another repository here.
        /// </summary>
        public bool deleteAll()
        {
            bool completado = false;
            completado = _premioRepository.deleteAll();
            completado = _arrendamientoEnFideicomisoRepository.deleteAll();
            completado = _interesRepository.deleteAll();
            completado = _detallesDelServicioRepository.deleteAll();
            completado = _serviciosPlataformasTecnologicasRepository.deleteAll();
            completado = _interesesHipotecariosRepository.deleteAll();
            completado = _dividendosRepository.deleteAll();
            completado = _totalesRetenidoRepository.deleteAll();
            completado = _totalesRepository.deleteAll();
            completado = _periodoRepository.deleteAll();
            completado = _retencionRepository.deleteAll();
            return completado;
        }

        /// <summary>
        /// Calls the same repositories in the same order as deleteAll and returns the same kind of
        /// result, the outcome of the final retention deleteAll.
        /// </summary>
        public bool deleteCascade()
        {
            bool completado = false;
            completado = _premioRepository.deleteAll();
            completado = _arrendamientoEnFideicomisoRepository.deleteAll();
            completado = _interesRepository.deleteAll();
            completado = _detallesDelServicioRepository.deleteAll();
            completado = _serviciosPlataformasTecnologicasRepository.deleteAll();
            completado = _interesesHipotecariosRepository.deleteAll();
            completado = _dividendosRepository.deleteAll();
            completado = _totalesRetenidoRepository.deleteAll();
            completado = _totalesRepository.deleteAll();
            completado = _periodoRepository.deleteAll();
            completado = _retencionRepository.deleteAll();
            return completado;

        }

        /// <summary>
        /// Deletes the rows for one UUID from each detail repository and then from the retention
        /// repository. As with deleteAll, only the last delete sets the returned value. If a detail
        /// delete returns false but the retention delete returns true, the method still returns
        /// true.
        /// </summary>
        public bool deleteCascade(string uuid)
        {
            bool completado = false;
            completado = _premioRepository.delete(uuid);
            completado = _arrendamientoEnFideicomisoRepository.delete(uuid);
            completado = _interesRepository.delete(uuid);
            completado = _detallesDelServicioRepository.delete(uuid);
            completado = _serviciosPlataformasTecnologicasRepository.delete(uuid);
            completado = _interesesHipotecariosRepository.delete(uuid);
            completado = _dividendosRepository.delete(uuid);
            completado = _totalesRetenidoRepository.delete(uuid);
            completado = _totalesRepository.delete(uuid);
            completado = _periodoRepository.delete(uuid);
            completado = _retencionRepository.delete(uuid);
            return completado;
        }

        /// <summary>
        /// Same sequence and result as deleteCascade(string uuid), one UUID passed to every
        /// repository in the same order.
        /// </summary>
        public bool deleteCascadeCFDI(string uuid)
        {
            bool completado = false;
            completado = _premioRepository.delete(uuid);
            completado = _arrendamientoEnFideicomisoRepository.delete(uuid);
            completado = _interesRepository.delete(uuid);
            completado = _detallesDelServicioRepository.delete(uuid);
            completado = _serviciosPlataformasTecnologicasRepository.delete(uuid);
            completado = _interesesHipotecariosRepository.delete(uuid);
            completado = _dividendosRepository.delete(uuid);
            completado = _totalesRetenidoRepository.delete(uuid);
            completado = _totalesRepository.delete(uuid);
            completado = _periodoRepository.delete(uuid);
            completado = _retencionRepository.delete(uuid);
            return completado;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when the repository returns null. Otherwise it
        /// returns the mapped models in the order the repository produced for orderBy.
        /// </summary>
        public IEnumerable<RetencionModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            IEnumerable<RetencionModel> models = null;
            var lstmeta = _retencionRepository.findWHereFull(ParametrosBusquedaSQL, orderBy);
            if (lstmeta is not null)
            {
                models = lstmeta.MapingIEnumerableEntitiesToModel();
            }
            return models;
        }

        public entiti_cfdi.Retencion get(string id)
        {
            return _retencionRepository.findOne(id);
        }

        /// <summary>
        /// Loads every retention entity through getAll and counts them in memory, so the cost grows
        /// with the whole table. No filter is applied.
        /// </summary>
        public int countRetencion()
        {
            return getAll().Count();
        }

        public IEnumerable<entiti_cfdi.Retencion> getAll()
        {
            var result = _retencionRepository.findAll();
            return result;
        }

        public async Task<IEnumerable<RetencionModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // This overload always asks the repository for "ASC" order and applies no paging.
            var listaMetadatos = await _retencionRepository.findWHereFullAsync(ParametrosBusquedaSQL, "ASC");
            var result = listaMetadatos.MapingIEnumerableEntitiesToModel();
            return result;
        }

        /// <summary>
        /// The full filtered result is fetched and mapped before paging, so each page still reads
        /// every matching row. Paging then skips desde items and takes hasta items, which makes
        /// hasta a page size rather than an end index. For example, desde = 200 and hasta = 100
        /// yields items 200 to 299 (zero-based). With the defaults, desde = 0 and hasta = 100, it
        /// yields the first 100.
        /// </summary>
        public async Task<IEnumerable<RetencionModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            var listaMetadatos = await _retencionRepository.findWHereFullAsync(ParametrosBusquedaSQL, orderBy);
            var result = listaMetadatos.MapingIEnumerableEntitiesToModel();
            // ToArray runs the Skip/Take at once, so the returned sequence is a fixed array rather
            // than a deferred query.
            result = result.Skip(desde).Take(hasta).ToArray();


            return result;
        }

        public async Task<IEnumerable<RetencionModel>> findAllWhereFullAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            // Same query as findAllWhereFull but awaited. The mapping extension is called on the
            // result directly, with no null check.
            var lstmeta = await _retencionRepository.findWHereFullAsync(ParametrosBusquedaSQL, orderBy);
            var models = lstmeta.MapingIEnumerableEntitiesToModel();
            return models;
        }

        /// <summary>
        /// Existence is decided by findOne returning a non-null entity for the given key.
        /// </summary>
        public bool isExist(string value)
        {
            bool exist = false;
            var result = _retencionRepository.findOne(value);
            if (result is not null)
            {
                exist = true;
            }
            return exist;
        }
        public IEnumerable<RetencionModel> findAll()
        {
            return _retencionRepository.findAll().MapingIEnumerableEntitiesToModel();
        }

        public RetencionModel getRetencion(string uuid)
        {
            // The null-conditional returns null when no retention matches the UUID instead of
            // calling the mapper.
            return _retencionRepository.findOne(uuid)?.MapingEntitiesToModel();
        }

        public IEnumerable<RetencionModel> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null, int desde = 0, int hasta = 100)
        {
            // Runs the full query through findAllWhereFull and pages in memory with the same
            // Skip/Take rule as getAllWhereAsync. The default order comes from the repository when
            // orderBy is null.
            return findAllWhereFull(ParametrosBusquedaSQL, orderBy).Skip(desde).Take(hasta).ToArray();
        }

        public Task<int> countAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null)
        {
            // Wraps the synchronous count in Task.Run, so the database call runs on a thread-pool
            // thread rather than through an async repository method.
            return Task.Run(() => count(ParametrosBusquedaSQL, orderBy));
        }

        /// <summary>
        /// The retention table keeps no flag of related CFDI and its repository has no update, so
        /// these two are refused.
        /// </summary>
        public Task<IEnumerable<RetencionModel>> getAllWhereIsRelacionadoAsync()
        {
            throw new NotSupportedException("Las retenciones no guardan CFDI relacionados.");
        }

        public bool update(entiti_cfdi.Retencion value)
        {
            throw new NotSupportedException("El repositorio de retenciones no actualiza registros.");
        }
        #endregion metodos
    }
}
