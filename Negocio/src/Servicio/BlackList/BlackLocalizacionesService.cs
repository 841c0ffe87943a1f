/*
 * Wraps IBlackLocalizacionesRepository for blacklisted location records, translating between
 * BlackLocalizacionesModel and BlackLocalizaciones through BlackLocalizacionesMapping. Inserts
 * reject a null model, map it and store it, with synchronous and asynchronous variants. Lookups by
 * id, by value and for the whole table return mapped models. getListWhereUUID narrows a list
 * already in memory to one contributor's rows without going back to the database.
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
    public class BlackLocalizacionesService : IBlackLocalizacionesService
    {
        private IBlackLocalizacionesRepository _blackLocalizacionesRepository;
        private readonly Configuracion _configuracion;

        public BlackLocalizacionesService(IDbConnection connection, Configuracion configuracion, IBlackLocalizacionesRepository blackLocalizacionesRepository = null)
        {
            _configuracion = configuracion;

            // Only the default repository sees the connection, after
            // ConexionDbUtils.validarConexion. When a repository is injected, both the connection
            // and that check are bypassed.
            _blackLocalizacionesRepository = blackLocalizacionesRepository ?? new BlackLocalizacionesRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(BlackLocalizacionesModel value)
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Throws ArgumentNullException for a null model. Otherwise it maps and inserts the model,
        /// and the result is always 0, because nothing from the repository call is captured.
        /// </summary>
        public int add(BlackLocalizacionesModel value)
        {
            var id = 0;

            if (value == null)
            {
                throw new System.ArgumentNullException("Las localizaciones son requeridas");
            }

            BlackLocalizaciones localizacion = BlackLocalizacionesMapping.MapingModelToEntities(value);

            _blackLocalizacionesRepository.add(localizacion);

            return id;
        }
        
        /// <summary>
        /// Same flow as add but awaits addAsync. A null model still throws synchronously inside the
        /// task before any awaiting happens.
        /// </summary>
        public async Task<int> addAsync(BlackLocalizacionesModel value)
        {
            var id = 0;

            if (value == null)
            {
                throw new System.ArgumentNullException("Las localizaciones son requeridas");
            }

            BlackLocalizaciones localizacion = BlackLocalizacionesMapping.MapingModelToEntities(value);

            await _blackLocalizacionesRepository.addAsync(localizacion);

            return id;
        }

        /// <summary>
        /// Passes the instance key straight to the repository's asynchronous delete and returns its
        /// result.
        /// </summary>
        public async Task<bool> deleteAsync(string instance)
        {
            return await _blackLocalizacionesRepository.deleteAsync(instance);
        }
        /// <summary>
        /// Synchronous delete by key; the repository decides what matches and reports success.
        /// </summary>
        public bool delete(string Value)
        {
            return _blackLocalizacionesRepository.delete(Value);
        }
        /// <summary>
        /// Removes every location row through the repository in a single call.
        /// </summary>
        public bool deleteAll()
        {
            return _blackLocalizacionesRepository.deleteAll();
        }
        /// <summary>
        /// Looks up one entity by Id and maps it; how a missing row maps is left to
        /// BlackLocalizacionesMapping.
        /// </summary>
        public BlackLocalizacionesModel get(string Id)
        {
            BlackLocalizaciones localizacion = _blackLocalizacionesRepository.findOne(Id);

            return BlackLocalizacionesMapping.MapingEntitiesToModel(localizacion);
        }
        /// <summary>
        /// Loads the full table and maps each entity into a model.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BlackLocalizacionesModel> getAll()
        {
            System.Collections.Generic.IEnumerable<BlackLocalizaciones> localizaciones = _blackLocalizacionesRepository.findAll();

            return BlackLocalizacionesMapping.MapingIEnumerableEntitiesToModel(localizaciones);
        }
        public System.Collections.Generic.IEnumerable<BlackLocalizacionesModel> getAllCondicion(BlackLocalizacionesModel comprobante, int desde, int hasta)
        {
            throw new System.NotImplementedException();
        }
        public System.Collections.Generic.IEnumerable<BlackLocalizacionesModel> getAllCondicion(BlackLocalizacionesModel comprobante, string orderBy = null, int desde = 0, int hasta = 100)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Asynchronous single lookup keyed by the given value.
        /// </summary>
        public async Task<BlackLocalizacionesModel> getAAsync(string value)
        {
            BlackLocalizaciones localizacion = await _blackLocalizacionesRepository.findOneAsync(value);

            return BlackLocalizacionesMapping.MapingEntitiesToModel(localizacion);
        }

        /// <summary>
        /// Asynchronous lookup that can return several rows for one value, all mapped to models.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<BlackLocalizacionesModel>> getOneAlllAsync(string value)
        {
            System.Collections.Generic.IEnumerable<BlackLocalizaciones> localizaciones = await _blackLocalizacionesRepository.findOneAllAsync(value);

            return BlackLocalizacionesMapping.MapingIEnumerableEntitiesToModel(localizaciones);
        }

        /// <summary>
        /// Keeps only locations whose IdGuidContribuyente equals idGuid exactly, by ordinal and
        /// case-sensitive comparison. ToList makes a snapshot, so the caller's list can change
        /// afterwards without affecting it. A null input list throws ArgumentNullException from
        /// Where.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BlackLocalizacionesModel> getListWhereUUID(System.Collections.Generic.IEnumerable<BlackLocalizacionesModel> localizaciones, string idGuid)
        {
            System.Collections.Generic.IEnumerable<BlackLocalizacionesModel> localizacionesSt = null;

            localizacionesSt = localizaciones.Where(localizacion => localizacion.IdGuidContribuyente == idGuid).ToList();

            return localizacionesSt;

        }
    }
}
