/*
 * Serves InteresesHipotecario records as InteresesHipotecariosModel objects. Each insert, delete
 * and lookup is passed to a single repository held in a readonly field and chosen when the object
 * is built. Entities coming back are mapped to models through extension methods; collections are
 * mapped in one call rather than item by item here. Records can be found by id, all at once, by
 * procedencia, or by procedencia with search parameters. A UUID plus procedencia match can be
 * asked of the repository or picked out of an in-memory collection.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.src.Repositorios.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using Common.src.Utilerias;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Mapping.Retencion;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Retencion
{
    public class InteresesHipotecariosService : IInteresesHipotecariosService
    {
        /// <summary>
        /// Chosen in the constructor and fixed for the object's lifetime. All repository traffic
        /// from this class uses it.
        /// </summary>
        private readonly IInteresesHipotecariosRepository _interesRepository;

        /// <summary>
        /// When interesRepository is non-null it is used and connection is unused. Otherwise
        /// ConexionDbUtils.validarConexion checks connection first, and an
        /// InteresesHipotecariosRepository is built from that result and configuracion.
        /// </summary>
        public InteresesHipotecariosService(IDbConnection connection, Configuracion configuracion, IInteresesHipotecariosRepository interesRepository = null)
        {
            _interesRepository = interesRepository != null ? interesRepository : new InteresesHipotecariosRepository(
                                                                        ConexionDbUtils.validarConexion(connection),
                                                                        configuracion);
        }

        /// <summary>
        /// Guards against null: 0 is returned and nothing reaches the repository. A non-null value
        /// returns whatever id the repository reports.
        /// </summary>
        public int add(InteresesHipotecario value)
        {
            int id = 0;

            if (value != null)
            {
                id = _interesRepository.add(value);
            }

            return id;
        }

        /// <summary>
        /// Awaits the repository only for a non-null value. A null value produces a task whose
        /// result is 0.
        /// </summary>
        public async Task<int> addAsync(InteresesHipotecario value)
        {
            int id = 0;

            if (value != null)
            {
                id = await _interesRepository.addAsync(value);
            }

            return id;
        }

        /// <summary>
        /// Deletes by the pair uuid and procedencia, whereas the overload below matches on uuid
        /// alone.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _interesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _interesRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _interesRepository.deleteAll();
        }

        /// <summary>
        /// Scope is procedencia only, however many uuids share it.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            return _interesRepository.deleteWhereProcedencia(procedencia);
        }

        public InteresesHipotecariosModel get(string id)
        {
            InteresesHipotecario dividendo = _interesRepository.findOne(id);

            return dividendo.MapingEntitiesToModel();
        }

        public IEnumerable<InteresesHipotecariosModel> getAll()
        {
            IEnumerable<InteresesHipotecario> dividendo = _interesRepository.findAll();

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<InteresesHipotecariosModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<InteresesHipotecario> dividendo = _interesRepository.findAllProcedencia(procedencia);

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Passes "ASC" as a constant third argument next to the caller's search parameters, so
        /// that value cannot vary per call.
        /// </summary>
        public IEnumerable<InteresesHipotecariosModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<InteresesHipotecario> dividendo = _interesRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            return dividendo.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Asks the repository for the record that matches both uuid and procedencia, then maps
        /// that single entity to a model.
        /// </summary>
        public InteresesHipotecariosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            InteresesHipotecario dividendo = _interesRepository.findAnByUUIDAndProcedencia(uuid, procedencia);

            return dividendo.MapingEntitiesToModel();
        }

        /// <summary>
        /// No database access: only the supplied intereses are checked. A model qualifies when its
        /// UUID equals uuid and its Procedencia equals TipoProcedencia. Example: for models ordered
        /// (X, Q), (X, P), (Y, P) with uuid X and TipoProcedencia P, the second is returned. Null
        /// intereses or no qualifying model gives null.
        /// </summary>
        public InteresesHipotecariosModel getListWhereFirstOrDefault(IEnumerable<InteresesHipotecariosModel> intereses, string uuid, string TipoProcedencia)
        {
            InteresesHipotecariosModel result = null;
            if (intereses != null)
            {
                IEnumerable<InteresesHipotecariosModel> listdividendosRet = intereses.Where(periodoRet => periodoRet.UUID == uuid && TipoProcedencia == periodoRet.Procedencia);

                if (listdividendosRet != null)
                {
                    // This call runs the deferred filter and stops as soon as the first qualifying
                    // model is found.
                    result = listdividendosRet.FirstOrDefault();

                    listdividendosRet = Enumerable.Empty<InteresesHipotecariosModel>();
                    listdividendosRet = null;
                }
            }

            return result;
        }

        public bool update(InteresesHipotecariosModel value)
        {
            throw new System.NotImplementedException();
        }
    }
}
