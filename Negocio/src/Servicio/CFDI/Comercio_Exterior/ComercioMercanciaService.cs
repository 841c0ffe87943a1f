/*
 * Manages ComercioMercancia records through a mercancia repository and keeps their
 * specific-description records in step through ComercioMercanciaDescripcionesEspecificasService.
 * Insert, read and update calls go only to the repository, and the mapping extension methods
 * convert between entities and models. Three deletes (by uuid, by procedencia and delete-all)
 * first call the same operation on the descriptions service and then on the mercancia repository.
 * The delete taking both uuid and procedencia skips the descriptions service.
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
    public class ComercioMercanciaService : IComercioMercanciaService
    {
        private IMercanciaRepository _mercanciaRepository;
        private IComercioMercanciaDescripcionesEspecificasService _descripcionesEspecificasService;

        /// <summary>
        /// Each optional collaborator left null is replaced by a concrete instance created from the
        /// same connection and configuration. Tests or callers can still supply their own
        /// implementations.
        /// </summary>
        public ComercioMercanciaService(IDbConnection connection, Configuracion configuracion,
            IMercanciaRepository mercanciaRepository = null, IComercioMercanciaDescripcionesEspecificasService descripcionesEspecificasService = null)
        {
            _mercanciaRepository = mercanciaRepository ?? new ComercioMercanciaRepository(connection, configuracion);
            _descripcionesEspecificasService = descripcionesEspecificasService ?? new ComercioMercanciaDescripcionesEspecificasService(connection, configuracion);
        }

        /// <summary>
        /// A null argument throws ArgumentNullException. Otherwise the entity goes to the
        /// repository unchanged, and the returned id does not come from that call.
        /// </summary>
        public int add(ComercioMercancia value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            _mercanciaRepository.add(value);

            return id;
        }

        /// <summary>
        /// Being async, this method places the ArgumentNullException on the returned task rather
        /// than throwing synchronously. The repository insert is awaited before the method
        /// completes.
        /// </summary>
        public async Task<int> addAsync(ComercioMercancia value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            await _mercanciaRepository.addAsync(value);

            return id;
        }

        /// <summary>
        /// Only mercancia rows matching both uuid and procedencia are removed here. Description
        /// records are not touched by this overload.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _mercanciaRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Description records for the uuid go first, then the mercancia record. The first flag is
        /// overwritten, so the result reflects only the repository delete. An exception in the
        /// first call prevents the second.
        /// </summary>
        public bool delete(string uuid)
        {
            bool result = false;

            result = _descripcionesEspecificasService.delete(uuid);

            result = _mercanciaRepository.delete(uuid);

            return result;
        }

        /// <summary>
        /// The two stores are cleared in the same order as in delete by uuid, descriptions before
        /// mercancias, and the method returns the repository's flag.
        /// </summary>
        public bool deleteAll()
        {
            bool result = false;

            result = _descripcionesEspecificasService.deleteAll();

            result = _mercanciaRepository.deleteAll();

            return result;
        }

        /// <summary>
        /// The same procedencia value filters both deletes. The descriptions service runs first and
        /// the mercancia repository second.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool result = false;

            result = _descripcionesEspecificasService.deleteByProcedencia(procedencia);

            result = _mercanciaRepository.deleteWhereProcedencia(procedencia);

            return result;
        }

        /// <summary>
        /// One entity is fetched by uuid and converted to the model type that callers receive.
        /// </summary>
        public ComercioMercanciaModel get(string uuid)
        {
            var comercioMercancia = _mercanciaRepository.findOne(uuid);

            return comercioMercancia.MapingEntitiesToModel();
        }

        public IEnumerable<ComercioMercanciaModel> getAll()
        {
            var items = _mercanciaRepository.findAll();

            return items.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The repository applies the procedencia filter, and then every returned entity is mapped
        /// to a model.
        /// </summary>
        public IEnumerable<ComercioMercanciaModel> getAllProcedenciaCFDI(string procedencia)
        {
            var items = _mercanciaRepository.findAllProcedencia(procedencia);

            return items.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The incoming model is converted to an entity before the repository update, and the
        /// repository's result is passed straight back.
        /// </summary>
        public bool update(ComercioMercanciaModel value)
        {
            var comercioMercancia = value.MapingModelToEntities();

            return _mercanciaRepository.update(comercioMercancia);
        }
    }
}
