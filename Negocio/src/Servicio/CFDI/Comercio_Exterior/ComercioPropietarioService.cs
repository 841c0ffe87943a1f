/*
 * Gives create, read, update and delete access to ComercioPropietarios records through a single
 * propietario repository, with no dependent records to coordinate. Inserts take entities. Reads
 * and updates cross between entities and models using the mapping extension methods. Deletes
 * target one uuid, a uuid within a procedencia, a whole procedencia or all rows, and each one
 * returns the repository's flag.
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
    public class ComercioPropietarioService : IComercioPropietarioService
    {
        private IPropietarioRepository _propietarioRepository;

        /// <summary>
        /// The repository is optional. When it is null, a ComercioPropietarioRepository is created
        /// from the given connection and configuration and used for every call.
        /// </summary>
        public ComercioPropietarioService(IDbConnection connection, Configuracion configuracion,
            IPropietarioRepository propietarioRepository = null)
        {
            _propietarioRepository = propietarioRepository ?? new ComercioPropietarioRepository(connection, configuracion);
        }

        /// <summary>
        /// A null value throws ArgumentNullException before the repository is called. The returned
        /// id does not come from the repository.
        /// </summary>
        public int add(ComercioPropietarios value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            _propietarioRepository.add(value);

            return id;
        }

        /// <summary>
        /// In this async method the null check's exception is carried by the returned task, and the
        /// caller observes it only when awaiting.
        /// </summary>
        public async Task<int> addAsync(ComercioPropietarios value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            await _propietarioRepository.addAsync(value);

            return id;
        }

        /// <summary>
        /// Both conditions must match: only rows with this uuid and this procedencia are removed.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _propietarioRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Unlike the recipient and mercancia services, this delete has no other service to clear
        /// first. It goes straight to the repository.
        /// </summary>
        public bool delete(string uuid)
        {
            return _propietarioRepository.delete(uuid);
        }

        public bool deleteAll()
        {
            return _propietarioRepository.deleteAll();
        }

        /// <summary>
        /// Removes every row whose procedencia matches. The result is the repository's flag.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            return _propietarioRepository.deleteWhereProcedencia(procedencia);
        }

        /// <summary>
        /// The fetched entity is converted by the mapping extension into the model returned to the
        /// caller.
        /// </summary>
        public ComercioPropietarioModel get(string uuid)
        {
            var comercioPropietario = _propietarioRepository.findOne(uuid);

            return comercioPropietario.MapingEntitiesToModel();
        }

        public IEnumerable<ComercioPropietarioModel> getAll()
        {
            var items = _propietarioRepository.findAll();

            return items.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The repository filters by procedencia, and the resulting sequence is mapped to models.
        /// </summary>
        public IEnumerable<ComercioPropietarioModel> getAllProcedenciaCFDI(string procedencia)
        {
            var items = _propietarioRepository.findAllProcedencia(procedencia);

            return items.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The model is mapped to an entity because the repository's update works on entities. Its
        /// boolean result is returned unchanged.
        /// </summary>
        public bool update(ComercioPropietarioModel value)
        {
            var comercioPropietario = value.MapingModelToEntities();

            return _propietarioRepository.update(comercioPropietario);
        }
    }
}
