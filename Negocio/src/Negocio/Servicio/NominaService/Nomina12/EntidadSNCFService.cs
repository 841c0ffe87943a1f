/*
 * Provides create, read, update and delete operations for EntidadSNCF records. Each call is passed
 * to an EntidadSNCF repository, and extension mappers convert between entity and model types. The
 * constructor either keeps an injected repository or builds the concrete one from the connection
 * and configuration. After that, every method works through that single field. update takes a
 * model and maps it to an entity first, while add and addAsync take the entity type directly;
 * reads map results back to EntidadSNCFModel.
 */
using Common.src.Constants;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.Servicio.NominaService.Nomina12
{
    public class EntidadSNCFService : IEntidadSNCFService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method; the service holds no other
        /// state.
        /// </summary>
        AccesoDatos.Contratos.Nomina.Nomina12.IEntidadSNCFRepository _entidadSNCFRepository;
        /// <summary>
        /// The connection and configuration are used only when no repository is injected; because
        /// of the null-coalescing operator, passing a repository skips
        /// ConexionDbUtils.validarConexion entirely.
        /// </summary>
        public EntidadSNCFService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion,
            AccesoDatos.Contratos.Nomina.Nomina12.IEntidadSNCFRepository entidadSNCFRepository = null)
        {
            this._entidadSNCFRepository = entidadSNCFRepository ?? new AccesoDatos.Repositorios.Nomina.Nomina12.EntidadSNCFRepository(
                    ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Rejects null before mapping, so the mapper never sees a null model; the result is the
        /// bool reported by the repository's update.
        /// </summary>
        public bool update(EntidadSNCFModel value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var entityModel = value.MapingModelToEntities();
            return _entidadSNCFRepository.update(entityModel);
        }

        /// <summary>
        /// Takes the AccesoDatos entity rather than the model, so callers must supply an already
        /// mapped object; null throws before the repository is reached.
        /// </summary>
        public int add(AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            _entidadSNCFRepository.add(value);
            return id;
        }
        public async Task<int> addAsync(AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            await _entidadSNCFRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _entidadSNCFRepository.delete(Value);
        }

        /// <summary>
        /// Narrower than delete(string): the repository targets only rows matching both the UUID
        /// and the origin value.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _entidadSNCFRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _entidadSNCFRepository.deleteWhereProcedencia(procedencia);
        }
        public bool deleteAll()
        {
            return _entidadSNCFRepository.deleteAll();
        }

        public EntidadSNCFModel get(string Id)
        {
            var result = _entidadSNCFRepository.findOne(Id);
            return result.MapingEntitiesToModel();
        }

        public IEnumerable<EntidadSNCFModel> getAll()
        {
            var result = _entidadSNCFRepository.findAll();
            return result.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Despite the List in its name, this calls the repository's single-result findBy lookup
        /// and maps one entity to one model, unlike HorasExtraService, which maps a collection.
        /// </summary>
        public EntidadSNCFModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var result = _entidadSNCFRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return result.MapingEntitiesToModel();
        }
    }
}
