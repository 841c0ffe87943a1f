/*
 * Persists the receptor records of the foreign-trade complement through one repository, either
 * injected or built in the constructor. Adds check for null and forward the entity. Deletes
 * forward directly. Reads and the update convert through the mapping extensions, from entities to
 * models and back. ComercioExteriorService calls deleteAll and deleteByProcedencia here when it
 * clears its child data.
 */
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.src.Repositorios.Comercio_Exterior;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using System;
using System.Collections.Generic;
using Common.src.Contractos.CRUD.Add;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.Comercio_Exterior
{
    public class ComercioReceptorService : IComercioReceptorService
    {
        private IComercioReceptorRepository _comercioReceptorRepository;

        /// <summary>
        /// A null repository argument is replaced by one built over the given connection and
        /// configuracion.
        /// </summary>
        public ComercioReceptorService(IDbConnection connection, Configuracion configuracion, IComercioReceptorRepository comercioReceptorRepository = null)
        {
            _comercioReceptorRepository = comercioReceptorRepository ?? new ComercioReceptorRepository(connection, configuracion);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null receptor. Otherwise it forwards the entity
        /// unchanged to the repository and returns the local id, which stays 0.
        /// </summary>
        public int add(ComercioReceptores value)
        {
            if(value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            int id = 0;
              _comercioReceptorRepository.add(value);
           
            return id;
        }
        /// <summary>
        /// The async form keeps the same null check and awaits the repository insert before it
        /// returns.
        /// </summary>
        public async Task<int> addAsync(ComercioReceptores value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            int id = 0;
            await _comercioReceptorRepository.addAsync(value);

            return id;
        }
        /// <summary>
        /// This overload limits the delete to one uuid within one procedencia. The next one deletes
        /// by uuid alone.
        /// </summary>
        public bool delete(string uuid, string procedencia) => _comercioReceptorRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);

        public bool delete(string uuid) => _comercioReceptorRepository.delete(uuid);

        public bool deleteAll() => _comercioReceptorRepository.deleteAll();

        public bool deleteByProcedencia(string procedencia) => _comercioReceptorRepository.deleteWhereProcedencia(procedencia);

        /// <summary>
        /// Fetches one receptor by uuid and maps it to ComercioReceptorModel.
        /// </summary>
        public ComercioReceptorModel get(string uuid)
        {
            var value = _comercioReceptorRepository.findOne(uuid);
            return value.MapingEntitiesToModel();
        }

        public IEnumerable<ComercioReceptorModel> getAll()
        {
            var value = _comercioReceptorRepository.findAll();
            return value.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Only receptors whose procedencia matches are returned, each one mapped to a model.
        /// </summary>
        public IEnumerable<ComercioReceptorModel> getAllProcedenciaCFDI(string procedencia)
        {
            var value = _comercioReceptorRepository.findAllProcedencia(procedencia);
            return value.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Converts the model to a ComercioReceptores entity and returns the repository's update
        /// result.
        /// </summary>
        public bool update(ComercioReceptorModel value)
        {
            var cr = value.MapingModelToEntities();
            return _comercioReceptorRepository.update(cr);
        }
    }
}
