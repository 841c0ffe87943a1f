/*
 * Provides create, read, update and delete operations for retirement, pension and withdrawal
 * records by delegating to a matching repository and mapping between entities and
 * JubilacionPensionRetiroModel. The constructor keeps an injected repository or builds a concrete
 * one from the connection and configuration, and every method uses that single field. update maps
 * a model to an entity, while add and addAsync take the entity directly. The lookup by relation
 * UUID, UUID and origin returns one model, and the paged origin search returns a collection sorted
 * ascending.
 */
using Common.src.Constants;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.Servicio.NominaService.Nomina12
{
    public class JubilacionPensionRetiroService : IJubilacionPensionRetiroService
    {
        /// <summary>
        /// Assigned only in the constructor; every method reads it and none reassigns it.
        /// </summary>
        AccesoDatos.Contratos.Nomina.Nomina12.IJubilacionPensionRetiroRepository _jubilacionPensionRetiroRepository;
        /// <summary>
        /// Because of the null-coalescing operator, the concrete repository and its connection
        /// validation are created only when the optional argument is null.
        /// </summary>
        public JubilacionPensionRetiroService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion,
            AccesoDatos.Contratos.Nomina.Nomina12.IJubilacionPensionRetiroRepository jubilacionPensionRetiroRepository = null)
        {
            this._jubilacionPensionRetiroRepository = jubilacionPensionRetiroRepository ?? new AccesoDatos.Repositorios.Nomina.Nomina12.JubilacionPensionRetiroRepository(
                    ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Null is rejected before MapingModelToEntities runs; the method returns the repository's
        /// bool.
        /// </summary>
        public bool update(JubilacionPensionRetiroModel value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var entityModel = value.MapingModelToEntities();
            return _jubilacionPensionRetiroRepository.update(entityModel);
        }

        /// <summary>
        /// Expects the entity type, so callers must map a model themselves before calling.
        /// </summary>
        public int add(AccesoDatos.Entities.Nomina.Nomina12.JubilacionPensionRetiro value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            _jubilacionPensionRetiroRepository.add(value);
            return id;
        }
        /// <summary>
        /// Awaits the repository's asynchronous insert after the same null check as add.
        /// </summary>
        public async Task<int> addAsync(AccesoDatos.Entities.Nomina.Nomina12.JubilacionPensionRetiro value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            await _jubilacionPensionRetiroRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _jubilacionPensionRetiroRepository.delete(Value);
        }

        /// <summary>
        /// Targets only rows matching both the UUID and the origin.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _jubilacionPensionRetiroRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _jubilacionPensionRetiroRepository.deleteWhereProcedencia(procedencia);
        }
        public bool deleteAll()
        {
            return _jubilacionPensionRetiroRepository.deleteAll();
        }

        /// <summary>
        /// Passes the repository's findOne result straight to the single-entity mapper.
        /// </summary>
        public JubilacionPensionRetiroModel get(string Id)
        {
            var result = _jubilacionPensionRetiroRepository.findOne(Id);
            return result.MapingEntitiesToModel();
        }

        public IEnumerable<JubilacionPensionRetiroModel> getAll()
        {
            var result = _jubilacionPensionRetiroRepository.findAll();
            return result.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Uses the repository's single-result findBy query, so despite its name this maps one
        /// entity to one model, as EntidadSNCFService does.
        /// </summary>
        public JubilacionPensionRetiroModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var result = _jubilacionPensionRetiroRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return result.MapingEntitiesToModel();
        }

        /// <summary>
        /// The order is always "ASC"; the search parameters are forwarded as given.
        /// </summary>
        public IEnumerable<JubilacionPensionRetiroModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var result = _jubilacionPensionRetiroRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return result.MapingIEnumerableEntitiesToModel();
        }
    }
}
