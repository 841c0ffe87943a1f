/*
 * Handles blacklisted nonexistent-operation records through
 * IBlackOperacionesInexistentesRepository, mapping between BlackOperacionesInexistentesModel and
 * BlackOperacionesInexistentes with BlackOperacionesInexistenteMapping. The service holds no state
 * beyond the repository and configuration. Each call is a single repository operation wrapped by
 * null checks and mapping. Inserts, deletes and lookups exist in both synchronous and asynchronous
 * forms. getListWhereUUID filters an already loaded list by contributor GUID in memory.
 */
using AccesoDatos.src.Contratos.Lista_Negra;
using AccesoDatos.src.Repositorios.Lista_negra;
using Common.src.Entidades.ListaNegra;
using Common.src.Model.BlackList;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Mappers.BlackList;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.BlackList
{
    public class BlackOperacionesInexistentesService : IBlackOperacionesInexistentesService
    {
        private IBlackOperacionesInexistentesRepository _blackOperacionesInexistentesRepository;
        private readonly Configuracion _configuracion;

        public BlackOperacionesInexistentesService(IDbConnection connection, Configuracion configuracion, IBlackOperacionesInexistentesRepository blackOperacionesInexistentesRepository = null)
        {
            _configuracion = configuracion;
            // When a repository is injected, ConexionDbUtils.validarConexion is never run on the
            // connection; the check applies only to the default
            // BlackOperacionesInexistentesRepository.
            _blackOperacionesInexistentesRepository = blackOperacionesInexistentesRepository ?? new BlackOperacionesInexistentesRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(BlackOperacionesInexistentesModel value)
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// A null model fails with ArgumentNullException before the mapper runs. After the insert,
        /// the method returns 0 whatever the repository did, because its result is not read.
        /// </summary>
        public int add(BlackOperacionesInexistentesModel value)
        {
            var id = 0;

            if (value == null)
            {
                throw new System.ArgumentNullException("Las operaciones inexistentes son requeridas");
            }

            BlackOperacionesInexistentes operacionesInexistentes = BlackOperacionesInexistenteMapping.MapingModelToEntities(value);

            _blackOperacionesInexistentesRepository.add(operacionesInexistentes);

            return id;
        }

        /// <summary>
        /// Awaits the repository's asynchronous delete for the given key and returns its boolean.
        /// </summary>
        public async Task<bool> deleteAsync(string instance)
        {
            return await _blackOperacionesInexistentesRepository.deleteAsync(instance);
        }

        /// <summary>
        /// Asynchronous counterpart of add, with the same null check and mapping. The task
        /// completes with 0 once the insert has been awaited.
        /// </summary>
        public async Task<int> addAsync(BlackOperacionesInexistentesModel value)
        {
            var id = 0;

            if (value == null)
            {
                throw new System.ArgumentNullException("Las operaciones inexistentes son requeridas");
            }

            BlackOperacionesInexistentes operacionesInexistentes = BlackOperacionesInexistenteMapping.MapingModelToEntities(value);

            await _blackOperacionesInexistentesRepository.addAsync(operacionesInexistentes);

            return id;
        }
        /// <summary>
        /// The key string reaches the repository unchanged, and its result is returned as is.
        /// </summary>
        public bool delete(string Value)
        {
            return _blackOperacionesInexistentesRepository.delete(Value);
        }
        /// <summary>
        /// Clears every nonexistent-operation row in one repository call.
        /// </summary>
        public bool deleteAll()
        {
            return _blackOperacionesInexistentesRepository.deleteAll();
        }
        /// <summary>
        /// Reads one entity by Id and returns the mapped model; the null case is handled by the
        /// mapper, not here.
        /// </summary>
        public BlackOperacionesInexistentesModel get(string Id)
        {
            BlackOperacionesInexistentes credito = _blackOperacionesInexistentesRepository.findOne(Id);

            return BlackOperacionesInexistenteMapping.MapingEntitiesToModel(credito);
        }
        /// <summary>
        /// Maps the whole table into models.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BlackOperacionesInexistentesModel> getAll()
        {
            System.Collections.Generic.IEnumerable<BlackOperacionesInexistentes> creditos = _blackOperacionesInexistentesRepository.findAll();

            return BlackOperacionesInexistenteMapping.MapingIEnumerableEntitiesToModel(creditos);
        }
        public System.Collections.Generic.IEnumerable<BlackOperacionesInexistentesModel> getAllCondicion(BlackOperacionesInexistentesModel comprobante, int desde, int hasta)
        {
            throw new System.NotImplementedException();
        }
        public System.Collections.Generic.IEnumerable<BlackOperacionesInexistentesModel> getAllCondicion(BlackOperacionesInexistentesModel comprobante, string orderBy = null, int desde = 0, int hasta = 100)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Asynchronous single lookup keyed by value.
        /// </summary>
        public async Task<BlackOperacionesInexistentesModel> getAAsync(string value)
        {
            BlackOperacionesInexistentes operacionInexistente = await _blackOperacionesInexistentesRepository.findOneAsync(value);

            return BlackOperacionesInexistenteMapping.MapingEntitiesToModel(operacionInexistente);
        }

        /// <summary>
        /// Asynchronous lookup that returns all rows the repository finds for one value.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<BlackOperacionesInexistentesModel>> getOneAlllAsync(string value)
        {
            System.Collections.Generic.IEnumerable<BlackOperacionesInexistentes> operaciones = await _blackOperacionesInexistentesRepository.findOneAllAsync(value);

            return BlackOperacionesInexistenteMapping.MapingIEnumerableEntitiesToModel(operaciones);
        }

        /// <summary>
        /// Filters by ordinal, case-sensitive equality of IdGuidContribuyente and idGuid, then
        /// copies the matches with ToList. An empty input gives an empty list; a null input throws
        /// ArgumentNullException.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BlackOperacionesInexistentesModel> getListWhereUUID(System.Collections.Generic.IEnumerable<BlackOperacionesInexistentesModel> operaciones, string idGuid)
        {
            System.Collections.Generic.IEnumerable<BlackOperacionesInexistentesModel> operacionesSt = null;

            operacionesSt = operaciones.Where(operacion => operacion.IdGuidContribuyente == idGuid).ToList();

            return operacionesSt;
        }
    }
}
