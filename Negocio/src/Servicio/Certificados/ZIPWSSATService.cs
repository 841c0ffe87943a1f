/*
 * Stores and reads ZIP download records for SAT queries through a single repository, mapping
 * models to entities and back. Only addAsync adds logic of its own: it refuses a record whose
 * UUIDZIP already exists. The UUID-filtered async listing removes duplicates before mapping. The
 * other methods pass straight through to the repository.
 */
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.src.Repositorios.Certificados;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Mapping.Certificados;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Certificados
{
    public class ZIPWSSATService : IZIPWSSATService, IMasterService<ZIPWSSATModel>
    {
        #region Variables de la clase 
        private readonly IZIPWSSAT _iZIPWSSAT;
        private readonly IDbConnection _connection;
        #endregion
        #region Constructores
        public ZIPWSSATService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion, IZIPWSSAT iZIPWSSAT = null)
        {
            // The connection goes through ConexionDbUtils.validarConexion only when the repository
            // has to be built here. An injected repository is used as given.
            this._iZIPWSSAT = (iZIPWSSAT != null) ? iZIPWSSAT : new ZIPWSSATRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            this._connection = connection;
        }
        #endregion

        #region Implementations
        /// <summary>
        /// Unlike addAsync, this inserts without checking for an existing UUIDZIP.
        /// </summary>
        public int add(ZIPWSSATModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            int id = 0;
            ZIPWSSAT zip = value.MapingModelToEntity();
            id = this._iZIPWSSAT.add(zip);
            return id;

        }
        public async Task<int> addAsync(ZIPWSSATModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            int id = 0;
            ZIPWSSAT zip = value.MapingModelToEntity();
            // If a record with this UUIDZIP is found, nothing is inserted and the method returns
            // 0. Otherwise it returns the id from the repository. The lookup and the insert are
            // separate calls.
            var findUUIDZIP = await this._iZIPWSSAT.findUUIDZIPAsync(value.UUIDZIP);
            if(findUUIDZIP == null)
            {
                id = await this._iZIPWSSAT.addAsync(zip);
            }            
            return id;

        }
        public bool delete(string uuid) { return this._iZIPWSSAT.delete(uuid); }
        public async Task<bool> deleteAsync(string uuid) { return await this._iZIPWSSAT.deleteAsync(uuid); }
        public bool deleteAll() { return this._iZIPWSSAT.deleteAll(); }
        public ZIPWSSATModel get(string id)
        {
            ZIPWSSAT zip = this._iZIPWSSAT.findOne(id);
            return zip.MapingEntitiesToModel();
        }
        public IEnumerable<ZIPWSSATModel> getAll()
        {
            IEnumerable<ZIPWSSAT> zips = this._iZIPWSSAT.findAll();
            return zips.MapingIEnumerableEntitiesToModel();
        }
        public async Task<IEnumerable<ZIPWSSATModel>> getAllAsync()
        {
            IEnumerable<ZIPWSSAT> keys = await this._iZIPWSSAT.findAllAsync();
            return keys.MapingIEnumerableEntitiesToModel();
        }
        /// <summary>
        /// The repository filters by the given UUID. Unlike getAllAsync(UUID), this keeps
        /// duplicates.
        /// </summary>
        public IEnumerable<ZIPWSSATModel> getAll(string UUID)
        {
            IEnumerable<ZIPWSSAT> zips = this._iZIPWSSAT.findAll(UUID);
            return zips.MapingIEnumerableEntitiesToModel();
        }

        public async Task<IEnumerable<ZIPWSSATModel>> getAllAsync(string UUID)
        {
            IEnumerable<ZIPWSSAT> keys = await this._iZIPWSSAT.findAllAsync(UUID);
            if(keys != null)
            {
                // Distinct uses ZIPWSSAT's own equality, so rows collapse only if that type treats
                // them as equal. A null result skips this step and is passed to the mapper as is.
                keys = keys.Distinct().ToList();
            }
            return keys.MapingIEnumerableEntitiesToModel();
        }

        public bool update(ZIPWSSATModel value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            ZIPWSSAT zip = value.MapingModelToEntity();
            return this._iZIPWSSAT.update(zip);
        }
        #endregion

    }
}
