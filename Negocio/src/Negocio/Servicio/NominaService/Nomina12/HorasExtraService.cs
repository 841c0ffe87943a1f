/*
 * Provides create, read, update and delete operations for overtime records through an overtime
 * repository, converting between entities and HorasExtraModel with extension mappers. The
 * constructor stores either an injected repository or a concrete one built from the connection and
 * configuration. Every method then delegates through that field, and no other state is kept
 * between calls. Queries by relation and by origin return collections, because several overtime
 * rows can belong to the same document.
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
    public class HorasExtraService : IHorasExtraService
    {
        /// <summary>
        /// Assigned only in the constructor and read by every method afterwards.
        /// </summary>
        AccesoDatos.Contratos.Nomina.Nomina12.IHorasExtraRepository _horasExtraRepository;

        /// <summary>
        /// The default repository is created only when none is injected, so tests that pass a
        /// repository never touch the connection or configuration.
        /// </summary>
        public HorasExtraService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion,
            AccesoDatos.Contratos.Nomina.Nomina12.IHorasExtraRepository horasExtraRepository = null)
        {
            this._horasExtraRepository = horasExtraRepository ?? new AccesoDatos.Repositorios.Nomina.Nomina12.HorasExtraRepository(
                    ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// The null check comes before MapingModelToEntities, so a null model fails with
        /// ArgumentNullException naming value instead of failing inside the mapper.
        /// </summary>
        public bool update(HorasExtraModel value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var entityModel = value.MapingModelToEntities();
            return _horasExtraRepository.update(entityModel);
        }

        /// <summary>
        /// Accepts the entity type directly, with no model-to-entity mapping step, unlike update.
        /// </summary>
        public int add(AccesoDatos.Entities.Nomina.Nomina12.HorasExtra value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            _horasExtraRepository.add(value);
            return id;
        }
        /// <summary>
        /// Same contract as add, but awaits the repository's asynchronous insert; the null check
        /// still throws synchronously inside the returned task.
        /// </summary>
        public async Task<int> addAsync(AccesoDatos.Entities.Nomina.Nomina12.HorasExtra value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            await _horasExtraRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _horasExtraRepository.delete(Value);
        }

        /// <summary>
        /// Only rows matching both the UUID and the origin are targeted, unlike delete(string).
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _horasExtraRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _horasExtraRepository.deleteWhereProcedencia(procedencia);
        }
        public bool deleteAll()
        {
            return _horasExtraRepository.deleteAll();
        }

        public HorasExtraModel get(string Id)
        {
            var result = _horasExtraRepository.findOne(Id);
            return result.MapingEntitiesToModel();
        }

        public IEnumerable<HorasExtraModel> getAll()
        {
            var result = _horasExtraRepository.findAll();
            return result.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Uses the repository's findAny query, which returns a collection, so several overtime
        /// rows matching one relation UUID, UUID and origin are all mapped together.
        /// </summary>
        public IEnumerable<HorasExtraModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var result = _horasExtraRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return result.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The sort direction is fixed to "ASC" here; the search parameters pass to the repository
        /// unchanged.
        /// </summary>
        public IEnumerable<HorasExtraModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var result = _horasExtraRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return result.MapingIEnumerableEntitiesToModel();
        }
    }
}
