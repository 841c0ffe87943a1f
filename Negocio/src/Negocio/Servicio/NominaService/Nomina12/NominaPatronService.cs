/*
 * Handles payroll employer records (PatronModel), mapping between model and entity and handing
 * persistence to INominaPatronRepository. Each employer may carry an EntidadSNCF record held by
 * IEntidadSNCFService. Both lookup methods attach that record through the employer's IdGuidPatron.
 * The bulk deletes remove EntidadSNCF data before employer rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Repositorios.Nomina.Nomina12;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;

namespace Negocio.Servicio.NominaService.Nomina12
{
    public class NominaPatronService : INominaPatronService
    {
        private readonly INominaPatronRepository _nominaPatronRepository;
        private readonly IEntidadSNCFService _entidadSNCFService;

        /// <summary>
        /// Either dependency may be injected. A missing one is created over the connection checked
        /// by ConexionDbUtils.validarConexion, with the shared configuracion.
        /// </summary>
        public NominaPatronService(IDbConnection connection, Configuracion configuracion,
            INominaPatronRepository nominaPatronRepository = null,
            IEntidadSNCFService entidadSNCFService = null)
        {
            _nominaPatronRepository = nominaPatronRepository ?? new NominaPatronRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _entidadSNCFService = entidadSNCFService ?? new EntidadSNCFService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// A null model is rejected before mapping. The repository receives the mapped entity.
        /// </summary>
        public bool update(PatronModel value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            var entidad = value.MapingModelToEntities();
            return _nominaPatronRepository.update(entidad);
        }

        /// <summary>
        /// Takes the Patron entity directly, so no model mapping happens.
        /// </summary>
        public int add(Patron value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            var id = 0;
            _nominaPatronRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(Patron value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            var id = 0;
            await _nominaPatronRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _nominaPatronRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _nominaPatronRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// EntidadSNCF rows for the procedencia are deleted first through their service, then the
        /// employer rows with that procedencia.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            var delete = false;

            delete = _entidadSNCFService.deleteByProcedencia(procedencia);
            delete = _nominaPatronRepository.deleteWhereProcedencia(procedencia);


            return delete;
        }

        /// <summary>
        /// Same order as deleteByProcedencia without a filter: all EntidadSNCF data, then all
        /// employer rows.
        /// </summary>
        public bool deleteAll()
        {
            var delete = false;

            delete = _entidadSNCFService.deleteAll();
            delete = _nominaPatronRepository.deleteAll();

            return delete;
        }

        public PatronModel get(string Id)
        {
            var entidad = _nominaPatronRepository.findOne(Id);

            return entidad.MapingEntitiesToModel();

        }

        public IEnumerable<PatronModel> getAll()
        {
            var entidades = _nominaPatronRepository.findAll();

            return entidades.MapingIEnumerableEntitiesToModel();

        }

        public PatronModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var entidad = _nominaPatronRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);

            var model = entidad.MapingEntitiesToModel();

            if (model != null)
            {
                // IdGuidPatron, not the relation UUID argument, is the key for the EntidadSNCF
                // lookup. UUID and TipoProcedencia pass through as given.
                var IdGuidNomina = model.IdGuidPatron;

                var entidadSNCF = _entidadSNCFService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(IdGuidNomina, UUID, TipoProcedencia);

                // The EntidadSNCF is assigned only when the service returns one; otherwise the
                // mapper's value stays.
                if (entidadSNCF != null)
                {
                        model.EntidadSNCFModel = entidadSNCF;
                }

            }

            return model;
        }

        /// <summary>
        /// Unlike the employee version, a null collection is accepted and yields null. Otherwise it
        /// returns the first employer matching UUID, IdGuidNomina and Procedencia exactly, enriched
        /// with its EntidadSNCF.
        /// </summary>
        public PatronModel getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PatronModel> patronModel, string uuid, string idNomina, string TipoProcedencia)
        {
            PatronModel model = null;

            if (patronModel != null)
            {
                model = patronModel.Where(pago =>
                                   pago.UUID == uuid &&
                                   pago.IdGuidNomina == idNomina &&
                                   pago.Procedencia == TipoProcedencia
                                   ).FirstOrDefault();


                if (model != null)
                {
                    // The enrichment runs only for a found employer, so an unmatched search makes
                    // no service call. For example, with no employer whose UUID equals uuid, the
                    // result is null and EntidadSNCF is never queried.
                    var IdGuidPatron = model.IdGuidPatron;

                    var entidadSNCF = _entidadSNCFService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(IdGuidPatron, uuid, TipoProcedencia);

                    if (entidadSNCF != null)
                    {
                        model.EntidadSNCFModel = entidadSNCF;
                    }

                }
            }

            patronModel = Enumerable.Empty<PatronModel>();

            return model;
        }

        public IEnumerable<PatronModel> getAllProcedenciaCFDI(string procedencia)
        {
            var entidades = _nominaPatronRepository.findAllProcedencia(procedencia);

            return entidades.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Forwards the procedencia and search parameters to the repository with the fixed argument
        /// "ASC", then maps every entity to a model.
        /// </summary>
        public IEnumerable<PatronModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {

            var entities = _nominaPatronRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            return entities.MapingIEnumerableEntitiesToModel();
        }
    }
}
