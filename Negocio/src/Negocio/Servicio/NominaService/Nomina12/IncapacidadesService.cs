/*
 * Provides storage and lookup of disability records through an incapacity repository, mapping
 * between entities and IncapacidadModel. As in the sibling services, the constructor keeps an
 * injected repository or builds a default one from the connection and configuration, and all
 * repository-backed methods use that one field. Beyond plain CRUD it offers origin-based searches
 * with paging parameters and a SAT-key variant. It also has a purely in-memory filter over a list
 * the caller already holds, which never touches the database.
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
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio.NominaService.Nomina12
{
    public class IncapacidadesService : IIncapacidadesService
    {
        /// <summary>
        /// Typed by an interface from the AccesoDatos.Servicio.Contratos namespace; set once in the
        /// constructor and shared by all database-backed methods.
        /// </summary>
        AccesoDatos.Servicio.Contratos.Nomina.Nomina12.IIncapacidadesRepository _incapacidadesRepository;

        /// <summary>
        /// When incapacidadesRepository is supplied, connection and configuracion are ignored and
        /// ConexionDbUtils.validarConexion is not called.
        /// </summary>
        public IncapacidadesService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion,
            AccesoDatos.Servicio.Contratos.Nomina.Nomina12.IIncapacidadesRepository incapacidadesRepository = null)
        {
            _incapacidadesRepository = incapacidadesRepository ?? new AccesoDatos.Repositorios.Nomina.Nomina12.IncapacidadesRepository(
                    ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// Throws on null before mapping; otherwise returns the repository's update result.
        /// </summary>
        public bool update(IncapacidadModel value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var entityModel = value.MapingModelToEntities();
            return _incapacidadesRepository.update(entityModel);
        }

        /// <summary>
        /// Takes an already built entity, so no mapping happens on insert.
        /// </summary>
        public int add(AccesoDatos.Entities.Nomina.Nomina12.Incapacidad value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            _incapacidadesRepository.add(value);
            return id;
        }
        public async Task<int> addAsync(AccesoDatos.Entities.Nomina.Nomina12.Incapacidad value)
        {
            if (value == null) throw new ArgumentNullException("value");
            var id = 0;
            await _incapacidadesRepository.addAsync(value);
            return id;
        }

        /// <summary>
        /// Removes by a single key string; the overloads below narrow by UUID and origin or by
        /// origin alone.
        /// </summary>
        public bool delete(string Value)
        {
            return _incapacidadesRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _incapacidadesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _incapacidadesRepository.deleteWhereProcedencia(procedencia);
        }
        public bool deleteAll()
        {
            return _incapacidadesRepository.deleteAll();
        }

        /// <summary>
        /// The repository's findOne result goes straight to the mapper.
        /// </summary>
        public IncapacidadModel get(string Id)
        {
            var result = _incapacidadesRepository.findOne(Id);
            return result.MapingEntitiesToModel();
        }

        public IEnumerable<IncapacidadModel> getAll()
        {
            var result = _incapacidadesRepository.findAll();
            return result.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Returns every matching row, because the repository's findAny query yields a collection.
        /// </summary>
        public IEnumerable<IncapacidadModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var result = _incapacidadesRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return result.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Filters a list the caller supplies instead of querying the repository. It keeps an item
        /// only when UUID, IdGuidNomina and Procedencia all equal the arguments under ordinal
        /// string equality. For example, if three items have UUID "a", "a" and "b" and matching
        /// other fields, passing uuid "a" returns two.
        /// </summary>
        public IEnumerable<IncapacidadModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<IncapacidadModel> incapacidades, string uuid, string idGuidNomina, string TipoProcedencia)
        {
            // Where validates its source immediately, so a null incapacidades throws
            // ArgumentNullException here. The filter itself is lazy and reruns on each
            // enumeration, so later changes to the source collection show up in the result.
            var result = incapacidades.Where(incapacidad => incapacidad.UUID == uuid && incapacidad.IdGuidNomina == idGuidNomina && incapacidad.Procedencia == TipoProcedencia);
            return result;
        }

        /// <summary>
        /// Unpaged counterpart of getAllProcedenciaCFDIFull; it passes only the origin.
        /// </summary>
        public IEnumerable<IncapacidadModel> getAllProcedenciaCFDI(string procedencia)
        {
            var result = _incapacidadesRepository.findAllProcedencia(procedencia);
            return result.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// The sort direction is fixed to "ASC"; use findAllProcedenciaClaveFull to choose it.
        /// </summary>
        public IEnumerable<IncapacidadModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var result = _incapacidadesRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return result.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<IncapacidadModel> findAllProcedenciaClaveFull(string procedencia, bool isClaveSAT, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            // The arguments are reordered for the repository: orderBy goes before isClaveSAT,
            // which is passed last. Callers that omit orderBy get "ASC".
            var result = _incapacidadesRepository.findAllProcedenciaClaveFull(procedencia, parametrosBusquedaSQL, orderBy, isClaveSAT);
            return result.MapingIEnumerableEntitiesToModel();
        }
    }
}
