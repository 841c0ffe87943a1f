/*
 * Serves SAT web-service query records and keeps CIEC-type queries apart from all others by
 * comparing TipoConsulta with the CIEC credential name. The listing methods load every row through
 * the repository, then filter and page in memory. getAllWhereAsync and findAllCIECAsync also store
 * their filtered list in _consultasWS, and count later reads that list, so count depends on which
 * of the two ran last. Deleting a query also removes its ZIP records through a second repository
 * built on the same connection and configuration. Writes map models to entities and pass them
 * straight to the repository.
 */
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.src.Repositorios.Certificados;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Mappers.Certificados;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Certificados
{
    public class ConsultasWSSATService : IConsultasWSSATService, IMasterService<ConsultaWSSATModel>, IGetAllWhereAsync<ConsultaWSSATModel>
                                       , Negocio.src.Contratos.CRUD.Count.ICount<ParametrosBusquedaSQL>
    {
        #region Variables de la clase 
        private IConsultasWSSATRepository _consultasWSSATRepository;
        /// <summary>
        /// Holds the list cached by the last getAllWhereAsync or findAllCIECAsync call. It starts
        /// empty, so count returns 0 before either has run.
        /// </summary>
        private IEnumerable<ConsultasWSSAT> _consultasWS;
        private readonly IZIPWSSAT _zIPWSSAT;
        #endregion
        #region Constructores
        public ConsultasWSSATService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion, IConsultasWSSATRepository cerRepository = null, IZIPWSSAT zIPWSSAT = null)
        {
            // Injected repositories are used as given. Otherwise both the query repository and the
            // ZIP repository are created over the same connection and configuration.
            this._consultasWSSATRepository = (cerRepository != null) ? cerRepository : new ConsultasWSSATRepository(connection, configuracion);
            this._consultasWS = new List<ConsultasWSSAT>();
            this._zIPWSSAT = (zIPWSSAT != null) ? zIPWSSAT : new ZIPWSSATRepository(connection, configuracion);
        }
        #endregion
        #region Implements
        public int add(ConsultaWSSATModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            int id = 0;
            ConsultasWSSAT cer = value.MapingModelToEntity();
            id = this._consultasWSSATRepository.add(cer);
            return id;

        }
        /// <summary>
        /// Same as add but awaits the repository. ConfigureAwait(true) resumes on the captured
        /// context, just as a plain await does.
        /// </summary>
        public async Task<int> addAsync(ConsultaWSSATModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            int id = 0;
            ConsultasWSSAT cer = value.MapingModelToEntity();
            id = await this._consultasWSSATRepository.addAsync(cer).ConfigureAwait(true);
            return id;

        }

        public bool delete(string uuid) { return this._consultasWSSATRepository.delete(uuid); }
        /// <summary>
        /// A null, empty or blank uuid returns false without touching either repository. ZIP rows
        /// for the uuid are deleted first and their result is discarded, so the return value
        /// reports only whether the query row was deleted.
        /// </summary>
        public async Task<bool> deleteAsync(string uuid)
        {
            bool isOk = false;
            if (!string.IsNullOrWhiteSpace(uuid))
            {
                await this._zIPWSSAT.deleteAsync(uuid);
                isOk = await this._consultasWSSATRepository.deleteAsync(uuid);
            }
            return isOk;
        }
        public bool deleteAll() { return this._consultasWSSATRepository.deleteAll(); }
        public ConsultaWSSATModel get(string id)
        {
            ConsultasWSSAT cer = this._consultasWSSATRepository.findOne(id);
            return cer.MapingEntitiesToModel();
        }
        public async Task<ConsultaWSSATModel> getAsync(string id)
        {
            ConsultasWSSAT cer = await this._consultasWSSATRepository.findOneAsync(id);
            return cer.MapingEntitiesToModel();
        }
        public IEnumerable<ConsultaWSSATModel> getAll()
        {
            IEnumerable<ConsultasWSSAT> cers = this._consultasWSSATRepository.findAll();
            return cers.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Devuelve el numero de consultas cargadas que no son de tipo CIEC
        /// </summary>
        /// <param name="ParametrosBusquedaSQL">parametrosBusquedaConsulta</param>
        /// <returns></returns>
        public int count(ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            int count = 0;
            if (this._consultasWS != null)
            {
                // Counts the cached list, not the database. After getAllWhereAsync the cache is
                // that call's full non-CIEC set before paging. After findAllCIECAsync it holds
                // only CIEC rows, so this filter leaves none. The parameter is not read.
                List<ConsultasWSSAT> lista = this._consultasWS.Where(x => x?.TipoConsulta != Common.src.Enum.TipoCredencial.CIEC.ToString()).ToList<ConsultasWSSAT>();


                count = lista.Count();
            }
            return count;
        }

        public async Task<IEnumerable<ConsultaWSSATModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
        {
            IEnumerable<ConsultasWSSAT> clientes = null;

            // Reloads every query and replaces the cache with the non-CIEC ones before paging, so
            // a later count sees the total rather than a single page. The search parameters and
            // orderBy are not applied.
            IEnumerable<ConsultasWSSAT> consultasWS = await this._consultasWSSATRepository.findAllAsync();
            this._consultasWS = consultasWS.Where(x => x?.TipoConsulta != Common.src.Enum.TipoCredencial.CIEC.ToString()).ToList<ConsultasWSSAT>();

            if (this._consultasWS != null)
            {

                clientes = this._consultasWS.Where(x => x?.TipoConsulta != Common.src.Enum.TipoCredencial.CIEC.ToString()).ToList<ConsultasWSSAT>();
                clientes = this._consultasWS;
                // hasta is a page size, not an end index. For example, desde 100 and hasta 100
                // return rows 100 to 199 in repository order.
                clientes = clientes.Skip(desde).Take(hasta).ToArray();
            }

            return clientes.MapingIEnumerableEntitiesToModel();
        }
        #region CIEC
        public async Task<IEnumerable<ConsultaWSSATModel>> findAllCIECAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string order = null)
        {
            IEnumerable<ConsultasWSSAT> consultas = null;
            IEnumerable<ConsultasWSSAT> consultasWS = await this._consultasWSSATRepository.findAllAsync();
            this._consultasWS = consultasWS.Where(x => x?.TipoConsulta == Common.src.Enum.TipoCredencial.CIEC.ToString()).ToList<ConsultasWSSAT>();

            if (this._consultasWS != null)
            {
                // ParametrosBusquedaSQL must be non-null here. A null BusquedaAvanzada is not
                // equal to the empty string, so a null value also turns on the RFC filter.
                if (ParametrosBusquedaSQL.BusquedaAvanzada != "")
                {
                    // Contains("") is true for every non-null string, so a null RFC keeps all
                    // rows. A given RFC such as "ABC" keeps an RFCSolicitante like "XABC12". Rows
                    // with a null RFCSolicitante throw in either case.
                    consultas = this._consultasWS.Where(x => (ParametrosBusquedaSQL.RFC == null) ? x.RFCSolicitante.Contains("") : x.RFCSolicitante.Contains(ParametrosBusquedaSQL.RFC)).ToList();
                }
                else
                {
                    consultas = this._consultasWS;
                }


            }
            if (consultas != null)
                consultas = consultas.OrderByDescending(x => x.FechaProcesado).Skip(desde).Take(hasta).ToArray();


            return consultas.MapingIEnumerableEntitiesToModel();
        }
        /// <summary>
        /// Counts CIEC queries with the same RFC filter rule as findAllCIECAsync, so it can serve
        /// as that method's total. The hasta, desde and orderBy parameters are not used. The
        /// default null parameter counts every CIEC query.
        /// </summary>
        public async Task<int> countCIEC(ParametrosBusquedaSQL parametrosBusquedaConsulta = null, int hasta = 0, int desde = 0, string orderBy = null)
        {
            int count = 0;
            var lista = new List<ConsultasWSSAT>();
            var miLista = await this._consultasWSSATRepository.findAllAsync();
            lista = miLista.Where(x => x?.TipoConsulta == Common.src.Enum.TipoCredencial.CIEC.ToString()).ToList();

            // A null parameter skips the RFC filter. A non-null one with any BusquedaAvanzada
            // other than the empty string, null included, applies the filter.
            if (parametrosBusquedaConsulta != null && parametrosBusquedaConsulta.BusquedaAvanzada != "")
            {
                lista = lista.Where(x => (parametrosBusquedaConsulta.RFC == null) ? x.RFCSolicitante.Contains("") : x.RFCSolicitante.Contains(parametrosBusquedaConsulta.RFC)).ToList();
                count = lista.Count();
            }
            else
            {
                count = lista.Count();
            }
            return count;
        }
        #endregion

        /// <summary>
        /// Counts queries that are not CIEC, using the synchronous findAll, when BusquedaAvanzada
        /// is set. Otherwise it reloads everything and counts rows whose TipoConsulta is not CIEC.
        /// A null parameter counts every non-CIEC query.
        /// </summary>
        public async Task<int> countFIEL(ParametrosBusquedaSQL parametrosBusquedaConsulta = null, int hasta = 0, int desde = 0, string orderBy = null)
        {
            int count = 0;
            var lista = new List<ConsultasWSSAT>();
            // Loads rows synchronously before anything is awaited, so this part blocks the
            // caller's thread.
            var miLista = this._consultasWSSATRepository.findAll().ToList();
            lista = miLista.Where(x => x?.TipoConsulta != Common.src.Enum.TipoCredencial.CIEC.ToString()).ToList();

            if (parametrosBusquedaConsulta != null && parametrosBusquedaConsulta.BusquedaAvanzada != "")
            {
                lista = lista.Where(x => (parametrosBusquedaConsulta.RFC == null) ? x.RFCSolicitante.Contains("") : x.RFCSolicitante.Contains(parametrosBusquedaConsulta.RFC)).ToList();
                count = lista.Count();
            }
            else
            {
                // This branch drops the synchronous load and counts a fresh asynchronous one, so
                // the repository is read twice.
                var miTotal = await this._consultasWSSATRepository.findAllAsync();
                var misConsultas = miTotal.Where(x => x?.TipoConsulta != Common.src.Enum.TipoCredencial.CIEC.ToString()).ToList();
                lista = misConsultas.ToList();
                count = lista.Count();
            }

            return count;
        }

        public async Task<bool> deleteAllCIEC()
        {
            // Passes the CIEC credential name as text, which is the same value the filters above
            // compare TipoConsulta with.
            return await this._consultasWSSATRepository.deleteAllCIEC(Common.src.Enum.TipoCredencial.CIEC.ToString());
        }

        public bool update(ConsultaWSSATModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            ConsultasWSSAT cer = value.MapingModelToEntity();
            return this._consultasWSSATRepository.update(cer);
        }
        public async Task<bool> updateAsync(ConsultaWSSATModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            ConsultasWSSAT cer = value.MapingModelToEntity();
            return await this._consultasWSSATRepository.updateAsync(cer);
        }
        /// <summary>
        /// The repository query alone decides which status is matched.
        /// </summary>
        public IEnumerable<ConsultaWSSATModel> findAllWhereEstatus()
        {
            IEnumerable<ConsultasWSSAT> cers = this._consultasWSSATRepository.findAllWhereEstatus();
            return cers.MapingIEnumerableEntitiesToModel();
        }

        public async Task<IEnumerable<ConsultaWSSATModel>> findAllWhereEstatusAsync()
        {
            IEnumerable<ConsultasWSSAT> cers = await this._consultasWSSATRepository.findAllWhereEstatusAsync();
            return cers.MapingIEnumerableEntitiesToModel();
        }

        public bool updateIsDescargaZIP(string UUID, string IsDescargaZIP)
        {
            return this._consultasWSSATRepository.updateIsDescargaZIP(UUID, IsDescargaZIP);
        }
        public async Task<bool> updateIsDescargaZIPAsync(string UUID, string IsDescargaZIP)
        {
            return await this._consultasWSSATRepository.updateIsDescargaZIPAsync(UUID, IsDescargaZIP);
        }

        #endregion
    }
}
