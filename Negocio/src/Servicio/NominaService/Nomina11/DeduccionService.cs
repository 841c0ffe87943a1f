/*
 * Connects callers to an IDeduccionRepository and converts between Nomina11 entity and model types
 * on the way in and out. Updates take a model and map it to an entity first. Add and addAsync take
 * the entity directly. Reads fetch entities from the repository and map them back to models with
 * the Nomina11 mapper extensions. The class keeps one repository for its whole lifetime, either
 * supplied by the caller or built in the constructor from a connection and configuration. One read
 * method never touches the repository and only joins two model lists the caller has already
 * loaded.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Repositorios.Nomina.Nomina11;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina;
using Common.src.Utilerias;
using Common.src.Model.Nomina._1_1;
using Negocio.src.Contratos.Nomina.Nomina11;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SQLite;
using Negocio.src.Mappers.CFDIApi.Nomina11;

namespace Negocio.src.Servicio.NominaService.Nomina11
{
    public class DeduccionService : IDeduccionService
    {
        /* IMASTERSERVICE */

        #region ATRIBUTOS
        private IDeduccionRepository _deduccionRepository;
        #endregion
        #region METODOS
        /***************************************************************************************************/
        public DeduccionService(IDbConnection connection, Configuracion configuracion, IDeduccionRepository deduccionRepository = null)
        {
            // A non-null repository argument is used as given. Only when it is null is a
            // DeduccionRepository built, from the connection as returned by
            // ConexionDbUtils.validarConexion plus the configuration.
            _deduccionRepository = deduccionRepository != null ? deduccionRepository : new DeduccionRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        /***************************************************************************************************/
        #region Escribir
        public bool update(DeduccionModel value)
        {
            // The null check runs before mapping, so a null model raises ArgumentNullException
            // here instead of reaching the mapper extension.
            if (value == null) throw new ArgumentNullException(nameof(value));

            bool result = false;

            // The model becomes the entity type the repository expects. The repository's bool is
            // then returned unchanged.
            var entityMapped = value.MapingModelToEntities();

            result = _deduccionRepository.update(entityMapped);

            return result;
        }
        /***************************************************************************************************/
        public int add(Deduccion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int result = 0;

            // Unlike update, add already receives the entity type, so no mapping step runs.
            _deduccionRepository.add(value);

            return result;
        }
        public async Task<int> addAsync(Deduccion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            // Awaiting lets any exception from the repository's asynchronous add surface through
            // the task this method returns.
            await _deduccionRepository.addAsync(value);

            return id;
        }
        /***************************************************************************************************/
        public bool delete(string Value)
        {
            // The key is forwarded without any check, so whatever the repository does with null or
            // unknown keys also applies here.
            var result = _deduccionRepository.delete(Value);

            return result;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Only rows matching both uuid and procedencia are targeted, which is narrower than
            // deleteByProcedencia.
            var result = _deduccionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);

            return result;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            var result = _deduccionRepository.deleteWhereProcedencia(procedencia);

            return result;
        }

        public bool deleteAll()
        {
            return _deduccionRepository.deleteAll();
        }
        #endregion

        #region Leer
        /***************************************************************************************************/
        public DeduccionModel get(string Id)
        {
            var deduccion = _deduccionRepository.findOne(Id);

            // Uses the same mapper extension family as update, in the opposite direction: entity
            // to model.
            var deduccionModel = deduccion.MapingEntitiesToModel();

            return deduccionModel;
        }
        /***************************************************************************************************/
        public IEnumerable<DeduccionModel> getAll()
        {
            var deduccions = _deduccionRepository.findAll();

            var deduccionModels = deduccions.MapingIEnumerableEntitiesToModel();

            return deduccionModels;
        }

        public IEnumerable<DeduccionModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            IEnumerable<Deduccion> deducciones = _deduccionRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);

            IEnumerable<DeduccionModel> deduccionModels = deducciones.MapingIEnumerableEntitiesToModel();

            return deduccionModels;
        }


        public IEnumerable<DeduccionModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<DeduccionesModel> deduccionesModel,
                                   IEnumerable<DeduccionModel> deduccionModel, string idGuidNomina, string uuid, string tipoProcedencia)
        {
            IEnumerable<DeduccionModel> deduccionModels = null;
            // If any of the five arguments is null, the join is skipped and null is returned
            // rather than an empty list, so callers must test for null.
            if (deduccionesModel != null && deduccionModel != null && idGuidNomina != null && uuid != null && tipoProcedencia != null)
            {

                // Each deduccion is paired with every deducciones entry that has the same UUID. A
                // pair is kept only when the deduccion's Procedencia equals tipoProcedencia and
                // the paired entry's IdGuidNomina equals idGuidNomina. For example, two
                // deducciones entries with UUID "A" and IdGuidNomina "N1" produce two copies of a
                // deduccion whose UUID is "A".
                deduccionModels = (from deduccion in deduccionModel
                                   join deducciones in deduccionesModel on deduccion.UUID equals deducciones.UUID
                                   select new { deduccion, deducciones }
                         ).Where(c => c.deduccion.Procedencia == tipoProcedencia && c.deducciones.IdGuidNomina == idGuidNomina).
                Select(c => new DeduccionModel()
                {
                    TipoDeduccion = c.deduccion.TipoDeduccion,
                    Clave = c.deduccion.Clave,
                    Concepto = c.deduccion.Concepto,
                    ImporteGravado = c.deduccion.ImporteGravado,
                    ImporteExento = c.deduccion.ImporteExento
                }).ToList();
            }
            return deduccionModels;
        }

        public IEnumerable<DeduccionModel> getAllProcedenciaCFDI(string procedencia)
        {
            // Rows are filtered by procedencia alone, then mapped to models in the same way as
            // getAll.
            var deducciones = _deduccionRepository.findAllProcedencia(procedencia);

            var deduccionesModel = deducciones.MapingIEnumerableEntitiesToModel();

            return deduccionesModel;
        }
        #endregion

        #endregion
    }
}
