/*
 * Handles payroll employee records (EmpleadoModel), mapping between model and entity with the
 * Nomina12 mapper extensions and handing persistence to INominaEmpleadoRepository. Each employee
 * can have subcontratación records held by ISubContratacionService. Reads by relation UUID attach
 * those records to the employee model. The bulk deletes clear them before the employee rows.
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
    public class NominaEmpleadoService : INominaEmpleadoService
    {
        private readonly INominaEmpleadoRepository _nominaEmpleadoRepository;
        private readonly ISubContratacionService _subContratacionService;

        /// <summary>
        /// Either dependency may be injected. When one is null, a default is built over the
        /// connection after it passes through ConexionDbUtils.validarConexion, so both defaults
        /// share one connection and configuracion.
        /// </summary>
        public NominaEmpleadoService(IDbConnection connection, Configuracion configuracion,
            INominaEmpleadoRepository nominaEmpleadoRepository = null,
            ISubContratacionService subContratacionService = null)
        {
            _nominaEmpleadoRepository = nominaEmpleadoRepository ?? new NominaEmpleadoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _subContratacionService = subContratacionService ?? new SubContratacionService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        /// <summary>
        /// A null model is rejected before mapping. The mapped entity, not the model, reaches the
        /// repository.
        /// </summary>
        public bool update(EmpleadoModel value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            var entidad = value.MapingModelToEntities();
            return _nominaEmpleadoRepository.update(entidad);

        }

        /// <summary>
        /// Unlike update, this takes the Empleado entity directly, so no model mapping happens.
        /// </summary>
        public int add(Empleado value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            var id = 0;
            _nominaEmpleadoRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(Empleado value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            var id = 0;
            await _nominaEmpleadoRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            return _nominaEmpleadoRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _nominaEmpleadoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Subcontratación rows for the procedencia are deleted through their service first, then
        /// the employee rows with the same procedencia.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            var delete = false;

            delete = _subContratacionService.deleteByProcedencia(procedencia);
            delete = _nominaEmpleadoRepository.deleteWhereProcedencia(procedencia);

            return delete;
        }

        /// <summary>
        /// Same order as deleteByProcedencia but unfiltered: every subcontratación record, then
        /// every employee record.
        /// </summary>
        public bool deleteAll()
        {
            var delete = false;

            delete = _subContratacionService.deleteAll();
            delete = _nominaEmpleadoRepository.deleteAll();

            return delete;
        }

        public EmpleadoModel get(string Id)
        {
            var entidad = _nominaEmpleadoRepository.findOne(Id);

            return entidad.MapingEntitiesToModel();

        }

        public IEnumerable<EmpleadoModel> getAll()
        {
            var entidades = _nominaEmpleadoRepository.findAll();

            return entidades.MapingIEnumerableEntitiesToModel();

        }

        public EmpleadoModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var entidad = _nominaEmpleadoRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);

            var model = entidad.MapingEntitiesToModel();

            if (model != null)
            {
                // The employee's IdGuidEmpleado is the relation key for its subcontrataciones,
                // while UUID and procedencia pass through unchanged. For example, an employee with
                // IdGuidEmpleado G gets the subcontrataciones whose relation is G.
                var IdGuidEmpnomina = model.IdGuidEmpleado;

                var subContratacion = _subContratacionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(IdGuidEmpnomina, UUID, TipoProcedencia);

                // SubContrataciones is replaced only by a non-empty result; a null or empty result
                // leaves whatever the mapper set.
                if (subContratacion != null)
                {
                    if (subContratacion.Count() > 0)
                    {
                        model.SubContrataciones = subContratacion.ToList();
                    }
                }

            }

            return model;
        }

        /// <summary>
        /// Searches an already loaded collection in memory, without the repository. It returns the
        /// first employee whose UUID, IdGuidNomina and Procedencia all equal the arguments
        /// (case-sensitive), or null. Empleados must not be null, because Where throws
        /// ArgumentNullException.
        /// </summary>
        public EmpleadoModel getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<EmpleadoModel> Empleados, string uuid, string idNomina, string TipoProcedencia)
        {
            EmpleadoModel model = null;

            model = Empleados.Where(empleado =>
                                empleado.UUID == uuid &&
                                empleado.IdGuidNomina == idNomina &&
                                empleado.Procedencia == TipoProcedencia
                                ).FirstOrDefault();

            return model;
        }

        public IEnumerable<EmpleadoModel> getAllProcedenciaCFDI(string procedencia)
        {
            var entidades = _nominaEmpleadoRepository.findAllProcedencia(procedencia);

            return entidades.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Like getAllProcedenciaCFDI, but it forwards the search parameters plus the fixed
        /// argument "ASC" to the repository.
        /// </summary>
        public IEnumerable<EmpleadoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {

            var entities = _nominaEmpleadoRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            return entities.MapingIEnumerableEntitiesToModel();
        }
    }
}
