/*
 * Manages ComercioDestinatarios records through a recipient repository and keeps their domicile
 * records in step through ComercioDestinatarioDomicilioService. Inserts, reads and updates use
 * only the repository, and the mapping extension methods convert between entities and models.
 * Three deletes (by uuid, by procedencia and delete-all) first call the matching delete on the
 * domicile service and then the same delete on the recipient repository. The overload taking both
 * uuid and procedencia works on the recipient repository alone.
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
    public class ComercioDestinatarioService : IComercioDestinatarioService
    {
        private IDestinatarioRepository _destinatarioRepository;
        private IComercioDestinatarioDomicilioService _domicilioService;

        /// <summary>
        /// Both collaborators are optional. Each one passed as null is replaced by a concrete
        /// instance built from the same connection and configuration, so the default repository and
        /// the default domicile service receive the same connection object.
        /// </summary>
        public ComercioDestinatarioService(IDbConnection connection, Configuracion configuracion, IDestinatarioRepository destinatarioRepository = null, IComercioDestinatarioDomicilioService domicilioService = null)
        {
            _destinatarioRepository = destinatarioRepository ?? new ComercioDestinatarioRepository(connection, configuracion);
            _domicilioService = domicilioService ?? new ComercioDestinatarioDomicilioService(connection, configuracion);
        }

        public int add(ComercioDestinatarios value)
        {
            // A null value throws ArgumentNullException before any repository call. The returned
            // id does not come from the repository.
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            _destinatarioRepository.add(value);

            return id;
        }

        /// <summary>
        /// Being async, this method stores the null-argument exception on the returned task, so the
        /// caller sees it only when awaiting.
        /// </summary>
        public async Task<int> addAsync(ComercioDestinatarios value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            int id = 0;

            await _destinatarioRepository.addAsync(value);

            return id;
        }

        /// <summary>
        /// Unlike the single-argument delete, this overload leaves domicile rows untouched. It
        /// removes only recipient rows that match both the uuid and the procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _destinatarioRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Domicile rows for the uuid are deleted first. The flag from that call is then
        /// overwritten, so the method returns only what the recipient repository reports. If the
        /// domicile delete throws, the recipient delete never runs.
        /// </summary>
        public bool delete(string uuid)
        {
            bool result = false;

            result = _domicilioService.delete(uuid);

            result = _destinatarioRepository.delete(uuid);

            return result;
        }

        /// <summary>
        /// Every domicile row is cleared before every recipient row. As with delete by uuid, only
        /// the second call's flag is returned.
        /// </summary>
        public bool deleteAll()
        {
            bool result = false;

            result = _domicilioService.deleteAll();

            result = _destinatarioRepository.deleteAll();

            return result;
        }

        /// <summary>
        /// The procedencia filter goes first to the domicile service and then to the recipient
        /// repository. The result is the repository's flag.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool result = false;

            result = _domicilioService.deleteByProcedencia(procedencia);

            result = _destinatarioRepository.deleteWhereProcedencia(procedencia);

            return result;
        }

        /// <summary>
        /// The lookup returns an entity, and the mapping extension turns it into the model handed
        /// to callers.
        /// </summary>
        public ComercioDestinatarioModel get(string uuid)
        {
            var comercioDestinatario = _destinatarioRepository.findOne(uuid);

            return comercioDestinatario.MapingEntitiesToModel();
        }

        public IEnumerable<ComercioDestinatarioModel> getAll()
        {
            var items = _destinatarioRepository.findAll();

            return items.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<ComercioDestinatarioModel> getAllProcedenciaCFDI(string procedencia)
        {
            var items = _destinatarioRepository.findAllProcedencia(procedencia);

            return items.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The model is mapped back to an entity, because the repository's update accepts entities.
        /// Its boolean is returned as is.
        /// </summary>
        public bool update(ComercioDestinatarioModel value)
        {
            var comercioDestinatario = value.MapingModelToEntities();

            return _destinatarioRepository.update(comercioDestinatario);
        }
    }
}
