/*
 * Gives access to blacklisted credit records through IBlackCreditoRepository, converting between
 * BlackCreditosModel and BlackCreditos with BlackCreditosMapping in both directions. Writes check
 * the model for null, map it and pass it to the repository. Reads fetch entities, either
 * synchronously or asynchronously, and map them back to models. getListWhereUUID works only on a
 * list the caller already holds and filters it in memory instead of querying again.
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
    public class BlackCreditoService : IBlackCreditoService
    {
        private IBlackCreditoRepository _blackCreditoRepository;
        private readonly Configuracion _configuracion;

        /// <summary>
        /// The connection goes through ConexionDbUtils.validarConexion only when the default
        /// repository is built. An injected repository is used as given, and the connection is not
        /// stored.
        /// </summary>
        public BlackCreditoService(IDbConnection connection, Configuracion configuracion, IBlackCreditoRepository blackCreditoRepository = null)
        {
            _configuracion = configuracion;
            _blackCreditoRepository = blackCreditoRepository ?? new BlackCreditoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(BlackCreditosModel value)
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// A null model throws ArgumentNullException before any mapping. The method returns 0 for
        /// every insert, because the repository call's result is not read.
        /// </summary>
        public int add(BlackCreditosModel value)
        {
            var id = 0;

            if (value == null)
            {
                throw new System.ArgumentNullException("Los creditos son requeridos");
            }

            BlackCreditos credito = BlackCreditosMapping.MapingModelToEntities(value);

            _blackCreditoRepository.add(credito);

            return id;
        }
        /// <summary>
        /// Uses the same check and mapping as add and awaits the repository insert; the task also
        /// completes with 0.
        /// </summary>
        public async Task<int> addAsync(BlackCreditosModel value)
        {
            var id = 0;

            if (value == null)
            {
                throw new System.ArgumentNullException("Los creditos son requeridos");
            }

            BlackCreditos credito = BlackCreditosMapping.MapingModelToEntities(value);

            await _blackCreditoRepository.addAsync(credito);

            return id;
        }
        /// <summary>
        /// The key string reaches the repository unchanged, and its boolean result is returned as
        /// is.
        /// </summary>
        public bool delete(string Value)
        {
            return _blackCreditoRepository.delete(Value);
        }
        public async Task<bool> deleteAsync(string instance)
        {
            return await _blackCreditoRepository.deleteAsync(instance);
        }
        public bool deleteAll()
        {
            return _blackCreditoRepository.deleteAll();
        }
        /// <summary>
        /// Fetches one entity by the given id and hands it to the mapper; no null check happens
        /// here.
        /// </summary>
        public BlackCreditosModel get(string Id)
        {
            BlackCreditos credito = _blackCreditoRepository.findOne(Id);

            return BlackCreditosMapping.MapingEntitiesToModel(credito);
        }
        public System.Collections.Generic.IEnumerable<BlackCreditosModel> getAll()
        {
            System.Collections.Generic.IEnumerable<BlackCreditos> creditos = _blackCreditoRepository.findAll();

            return BlackCreditosMapping.MapingIEnumerableEntitiesToModel(creditos);
        }
        public System.Collections.Generic.IEnumerable<BlackCreditosModel> getAllCondicion(BlackCreditosModel comprobante, int desde, int hasta)
        {
            throw new System.NotImplementedException();
        }
        public System.Collections.Generic.IEnumerable<BlackCreditosModel> getAllCondicion(BlackCreditosModel comprobante, string orderBy = null, int desde = 0, int hasta = 100)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Asynchronous form of the single lookup, keyed by the contributor id passed in.
        /// </summary>
        public async Task<BlackCreditosModel> getAAsync(string idContribuyente)
        {
            BlackCreditos credito = await _blackCreditoRepository.findOneAsync(idContribuyente);

            return BlackCreditosMapping.MapingEntitiesToModel(credito);
        }

        /// <summary>
        /// Returns every record the repository finds for the value, mapped one by one into models.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<BlackCreditosModel>> getOneAlllAsync(string value)
        {
            System.Collections.Generic.IEnumerable<BlackCreditos> creditos = await _blackCreditoRepository.findOneAllAsync(value);

            return BlackCreditosMapping.MapingIEnumerableEntitiesToModel(creditos);
        }

        /// <summary>
        /// Compares IdGuidContribuyente with idGuid using ordinal, case-sensitive string equality
        /// and copies the matches into a new list, so later changes to creditos do not alter the
        /// result. A null creditos makes Where throw ArgumentNullException; an empty one yields an
        /// empty list.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BlackCreditosModel> getListWhereUUID(System.Collections.Generic.IEnumerable<BlackCreditosModel> creditos, string idGuid)
        {
            System.Collections.Generic.IEnumerable<BlackCreditosModel> creditosSt = null;

            creditosSt = creditos.Where(credito => credito.IdGuidContribuyente == idGuid).ToList();

            return creditosSt;
        }
    }
}
