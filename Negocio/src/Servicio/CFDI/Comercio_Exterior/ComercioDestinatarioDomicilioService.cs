/*
 * Gives callers create, read, update and delete access to ComercioDestinatarioDomicilio records by
 * passing each call to one domicile repository. Inserts take entities. Reads return models,
 * converted from the repository's entities by the mapping extension methods, and update converts a
 * model back to an entity before saving. Deletes can target one uuid, a uuid within a procedencia,
 * every row of a procedencia, or all rows. ComercioDestinatarioService calls the uuid, procedencia
 * and delete-all deletes here before removing its own recipient rows.
 */
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.src.Repositorios.Comercio_Exterior;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Comercio_Exterior
{
    public class ComercioDestinatarioDomicilioService : IComercioDestinatarioDomicilioService
    {
        private IDbConnection _connection;
        private readonly Configuracion _configuracion;
        private IComercioDestinatarioDomicilioRepository _domicilioRepository;

        /// <summary>
        /// The repository argument is optional. When it is null, a
        /// ComercioDestinatarioDomicilioRepository is built from the given connection and
        /// configuration, and every later call goes to that single instance.
        /// </summary>
        public ComercioDestinatarioDomicilioService(IDbConnection connection, Configuracion configuracion, IComercioDestinatarioDomicilioRepository domicilioRepository = null)
        {
            _domicilioRepository = domicilioRepository ?? new ComercioDestinatarioDomicilioRepository(connection, configuracion);
        }

        /// <summary>
        /// A null value throws ArgumentNullException before the repository is reached. Any other
        /// entity is handed to the repository as is.
        /// </summary>
        public int add(ComercioDestinatarioDomicilio value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            _domicilioRepository.add(value);

            return id;
        }

        /// <summary>
        /// Because the method is async, the ArgumentNullException is stored on the returned task
        /// instead of being thrown at call time, so callers only see it when they await.
        /// </summary>
        public async Task<int> addAsync(ComercioDestinatarioDomicilio value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            await _domicilioRepository.addAsync(value);

            return id;
        }

        /// <summary>
        /// Removes only the rows that match both the uuid and the procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _domicilioRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string uuid)
        {
            return _domicilioRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _domicilioRepository.deleteAll();
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _domicilioRepository.deleteWhereProcedencia(procedencia);
        }

        /// <summary>
        /// The repository works with entities and callers get a model, so the conversion happens
        /// right after the lookup.
        /// </summary>
        public ComercioDestinatarioDomicilioModel get(string uuid)
        {
            var comercioDestinatarioDomicilio = _domicilioRepository.findOne(uuid);

            return comercioDestinatarioDomicilio.MapingEntitiesToModel();
        }

        public IEnumerable<ComercioDestinatarioDomicilioModel> getAll()
        {
            var items = _domicilioRepository.findAll();

            return items.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The repository filters by procedencia first, and the whole resulting sequence is then
        /// mapped to models.
        /// </summary>
        public IEnumerable<ComercioDestinatarioDomicilioModel> getAllProcedenciaCFDI(string procedencia)
        {
            var items = _domicilioRepository.findAllProcedencia(procedencia);

            return items.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The conversion runs in the opposite direction here: the model becomes an entity because
        /// the repository only accepts entities. The repository's boolean is returned unchanged.
        /// </summary>
        public bool update(ComercioDestinatarioDomicilioModel value)
        {
            var comercioDestinatarioDomicilio = value.MapingModelToEntities();

            return _domicilioRepository.update(comercioDestinatarioDomicilio);
        }
    }
}
