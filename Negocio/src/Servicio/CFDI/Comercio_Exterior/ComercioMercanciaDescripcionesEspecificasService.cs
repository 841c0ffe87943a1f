/*
 * Wraps one repository for the specific-description records of a goods item. Adds reject null and
 * delegate the entity. Deletes pass straight through to the repository. Reads and updates convert
 * between entity and model with the mapping extensions. The repository is injected or, if null,
 * built from the connection and configuration.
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
    public class ComercioMercanciaDescripcionesEspecificasService : IComercioMercanciaDescripcionesEspecificasService
    {
        private IDescripcionesEspecificasRepository _descripcionesEspecificasRepository;

        /// <summary>
        /// When no repository is supplied, one is built here from the connection exactly as given,
        /// with no validarConexion step in between.
        /// </summary>
        public ComercioMercanciaDescripcionesEspecificasService(IDbConnection connection, Configuracion configuracion, IDescripcionesEspecificasRepository descripcionesEspecificasRepository = null)
        {
            _descripcionesEspecificasRepository = descripcionesEspecificasRepository ?? new ComercioMercanciaDescripcionesEspecificasRepository(connection, configuracion);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null value. Otherwise it passes the entity to the
        /// repository's add and returns the local id, which is never reassigned from 0.
        /// </summary>
        public int add(ComercioMercanciaDesripcionesEspecificas value)
        {
            if(value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            int id = 0;
               _descripcionesEspecificasRepository.add(value);
           
            return id;
        }
        /// <summary>
        /// Same rules as add. The repository call is awaited, so any exception it raises surfaces
        /// from this task.
        /// </summary>
        public async Task<int> addAsync(ComercioMercanciaDesripcionesEspecificas value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            int id = 0;
            await _descripcionesEspecificasRepository.addAsync(value);

            return id;
        }
        /// <summary>
        /// Deletes the rows for one uuid, limited to the given procedencia. The overload below uses
        /// the uuid alone.
        /// </summary>
        public bool delete(string uuid, string procedencia) => _descripcionesEspecificasRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);

        public bool delete(string uuid) => _descripcionesEspecificasRepository.delete(uuid);

        /// <summary>
        /// deleteAll and deleteByProcedencia only forward to the repository. Nothing else is
        /// cleared from here.
        /// </summary>
        public bool deleteAll() => _descripcionesEspecificasRepository.deleteAll();

        public bool deleteByProcedencia(string procedencia) => _descripcionesEspecificasRepository.deleteWhereProcedencia(procedencia);

        /// <summary>
        /// The repository result for the uuid goes through MapingEntitiesToModel. What happens when
        /// the uuid is not found depends on the repository and the mapper.
        /// </summary>
        public ComercioMercanciaDescripcionesEspecifcasModel get(string uuid)
        {
            var value = _descripcionesEspecificasRepository.findOne(uuid);
            return value.MapingEntitiesToModel();
        }

        public IEnumerable<ComercioMercanciaDescripcionesEspecifcasModel> getAll()
        {
            var value = _descripcionesEspecificasRepository.findAll();
            return value.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Filters by procedencia in the repository and maps each entity in the sequence to a
        /// model.
        /// </summary>
        public IEnumerable<ComercioMercanciaDescripcionesEspecifcasModel> getAllProcedenciaCFDI(string procedencia)
        {
            var value = _descripcionesEspecificasRepository.findAllProcedencia(procedencia);
            return value.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The model is mapped to an entity before the repository update, which returns whether the
        /// change was applied.
        /// </summary>
        public bool update(ComercioMercanciaDescripcionesEspecifcasModel value)
        {
            var cd = value.MapingModelToEntities();
            return _descripcionesEspecificasRepository.update(cd);
        }
    }
}
