/*
 * Wraps the subsidy-to-employment repository for payroll 1.2 data and converts between entities
 * and models through SubsidioEmpleoExtension. Writes and lookups go straight to the repository:
 * update and the getters map models in and out, while add takes entities as they are. The
 * repository is either injected or built from a validated connection and the configuration.
 */
namespace Negocio.Servicio.NominaService.Nomina12
{
    using System;
    using System.Threading.Tasks;
    using AccesoDatos.Contratos.Nomina.Nomina12;
    using AccesoDatos.Repositorios.Nomina.Nomina12;
    using Common.src.Contractos.CRUD.Add;
    using Common.src.Utilerias;
    using Common.src.Model.Configuraciones;
    using Negocio.src.Contratos.Nomina.Nomina12;
    using AccesoDatos.Entities.Nomina.Nomina12;
    using Common.src.Model.Nomina._1_2;
    using Negocio.src.Mappers.CFDIApi.Nomina12;
    using System.Data;
    using System.Collections.Generic;
    using Common.src.Model.Parametros;

    public class SubsidioAlEmpleoService : ISubsidioAlEmpleoService
    {
        private ISubsidioAlEmpleoRepository _subsidioAlEmpleoRepository;

        public SubsidioAlEmpleoService(IDbConnection connection, Configuracion configuracion,
            ISubsidioAlEmpleoRepository subsidioAlEmpleoRepository = null)
        {
            // An injected repository takes precedence. Otherwise the connection is first passed
            // through ConexionDbUtils.validarConexion.
            _subsidioAlEmpleoRepository = subsidioAlEmpleoRepository ?? (new SubsidioAlEmpleoRepository(ConexionDbUtils.validarConexion(connection), configuracion));
        }

        public bool update(SubsidioAlEmpleoModel value)
        {
            // Null input is rejected before mapping, so the repository never receives a null
            // entity.
            if (value == null) throw new ArgumentNullException("value");
            SubsidioAlEmpleo entities = SubsidioEmpleoExtension.MapingModelToEntities(value);
            return _subsidioAlEmpleoRepository.update(entities);
        }

        public int add(SubsidioAlEmpleo value)
        {
            if (value == null) throw new ArgumentNullException("value");
            int id = 0;
            _subsidioAlEmpleoRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(SubsidioAlEmpleo value)
        {
            if (value == null) throw new ArgumentNullException("value");
            int id = 0;
            await _subsidioAlEmpleoRepository.addAsync(value);
            return id;
        }

        /// <summary>
        /// Delegates deletion by a single key to the repository. The result tells whether the
        /// repository reported success.
        /// </summary>
        public bool delete(string Value)
        {
            return _subsidioAlEmpleoRepository.delete(Value);
        }

        /// <summary>
        /// This overload removes records matching both the UUID and the origin, while
        /// deleteByProcedencia matches the origin alone.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _subsidioAlEmpleoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _subsidioAlEmpleoRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return _subsidioAlEmpleoRepository.deleteAll();
        }

        public SubsidioAlEmpleoModel get(string Id)
        {
            // The entity found by id is mapped to a model. Whatever the repository returns for a
            // missing id goes to the mapper unchanged.
            SubsidioAlEmpleo entities = _subsidioAlEmpleoRepository.findOne(Id);

            return SubsidioEmpleoExtension.MapingEntitiesToModel(entities);
        }

        public IEnumerable<SubsidioAlEmpleoModel> getAll()
        {
            IEnumerable<SubsidioAlEmpleo> entities = _subsidioAlEmpleoRepository.findAll();

            return SubsidioEmpleoExtension.MapingIEnumerableEntitiesToModel(entities);
        }

        public SubsidioAlEmpleoModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion,
            string UUID, string TipoProcedencia)
        {
            // The lookup needs all three of related UUID, UUID and origin type, and it maps a
            // single entity.
            SubsidioAlEmpleo entities = _subsidioAlEmpleoRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return SubsidioEmpleoExtension.MapingEntitiesToModel(entities);
        }

        public IEnumerable<SubsidioAlEmpleoModel> getAllProcedenciaCFDIFull(string procedencia,
        ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            // Results always come in ascending order, because "ASC" is fixed here and callers pass
            // only the search parameters.
            IEnumerable<SubsidioAlEmpleo> entities = _subsidioAlEmpleoRepository.findAllProcedenciaFull(procedencia,
                ParametrosBusquedaSQL, "ASC");
            return SubsidioEmpleoExtension.MapingIEnumerableEntitiesToModel(entities);
        }
    }
}
