/*
 * Works as the service layer over an IIncapacidadRepository for Nomina11 Incapacidad records.
 * update turns an IncapacidadModel into an entity before saving, while add and addAsync forward an
 * Incapacidad entity unchanged. Each read goes to the repository and comes back as models through
 * the Nomina11 mapper extensions. The repository is chosen once in the constructor and reused by
 * every call. A separate filter method runs only in memory over a model list from the caller.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Repositorios;
using AccesoDatos.Repositorios.Nomina.Nomina11;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina;
using Common.src.Model.Nomina._1_1;
using Common.src.Utilerias;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Mappers.CFDIApi;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.NominaService.Nomina11
{
    public class IncapacidadesService : IIncapacidadesService
    {
        #region ATRIBUTOS
        private IIncapacidadRepository _incapacidadesRepository;
        #endregion
        #region METODOS
        /***************************************************************************************************/
        public IncapacidadesService(IDbConnection connection, Configuracion configuracion, IIncapacidadRepository incapacidadesRepository = null)
        {
            // A supplied repository takes precedence. When the argument is null, an
            // IncapacidadRepository is constructed from the connection after
            // ConexionDbUtils.validarConexion, along with the configuration.
            _incapacidadesRepository = incapacidadesRepository != null ? incapacidadesRepository : new IncapacidadRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        /***************************************************************************************************/

        #region Escribir

        /**********************************************************************************************/
        public bool update(IncapacidadModel value)
        {
            // The guard fires before any mapping, so a null model ends in ArgumentNullException
            // rather than a call into the mapper.
            if (value == null) throw new ArgumentNullException(nameof(value));

            bool result = false;

            var entityMapped = value.MapingModelToEntities();

            // The mapped entity is saved, and the repository's success flag is passed back as is.
            result = _incapacidadesRepository.update(entityMapped);

            return result;
        }
        /***************************************************************************************************/
        public int add(Incapacidad value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int result = 0;
            // Because the parameter is already an Incapacidad entity, it is handed to the
            // repository without a mapping step.
            _incapacidadesRepository.add(value);

            return result;
        }
        public async Task<int> addAsync(Incapacidad value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            int id = 0;
            // Any failure inside the repository's asynchronous add is rethrown to the caller by
            // this await.
            await _incapacidadesRepository.addAsync(value);

            return id;
        }
        /***************************************************************************************************/
        public bool delete(string Value)
        {
            // The key reaches the repository unchecked, so null handling is the repository's.
            var result = _incapacidadesRepository.delete(Value);

            return result;
        }

        public bool delete(string uuid, string procedencia)
        {
            // Deletes only where both uuid and procedencia match, unlike deleteByProcedencia,
            // which matches on procedencia alone.
            var result = _incapacidadesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);

            return result;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            var result = _incapacidadesRepository.deleteWhereProcedencia(procedencia);

            return result;
        }

        public bool deleteAll()
        {
            return _incapacidadesRepository.deleteAll();
        }
        #endregion

        #region Leer
        /***************************************************************************************************/
        public IncapacidadModel get(string Id)
        {
            var incapacidad = _incapacidadesRepository.findOne(Id);

            // The found entity is mapped back to a model before it is returned.
            var incapacidadModel = incapacidad.MapingEntitiesToModel();

            return incapacidadModel;
        }
        /***************************************************************************************************/
        public IEnumerable<IncapacidadModel> getAll()
        {
            var incapacidades = _incapacidadesRepository.findAll();

            var incapacidadModels = incapacidades.MapingIEnumerableEntitiesToModel();

            return incapacidadModels;
        }

        public IEnumerable<IncapacidadModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // The three keys are forwarded as given and the matching entities are mapped as a
            // group.
            IEnumerable<Incapacidad> incapacidads = _incapacidadesRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);

            IEnumerable<IncapacidadModel> incapacidadModels = incapacidads.MapingIEnumerableEntitiesToModel();

            return incapacidadModels;
        }

        /// <summary>
        /// The arguments follow the order list, uuid, idGuidNomina, TipoProcedencia, so callers
        /// moving between this and the deduction service's version must swap the middle two.
        /// </summary>
        public IEnumerable<IncapacidadModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<IncapacidadModel> incapacidades, string uuid, string idGuidNomina, string TipoProcedencia)
        {
            // A model is kept only when UUID, IdGuidNomina and Procedencia all equal the given
            // values. With uuid "U1", idGuidNomina "G1" and TipoProcedencia "P", an item with UUID
            // "U1", IdGuidNomina "G1" and Procedencia "Q" is dropped. A null list throws
            // ArgumentNullException from Where, and ToList fixes the result at call time.
            IEnumerable<IncapacidadModel> incapacidadModels = incapacidades.Where(incapacidad => incapacidad.UUID == uuid && incapacidad.IdGuidNomina == idGuidNomina && incapacidad.Procedencia == TipoProcedencia).ToList();

            return incapacidadModels;
        }

        public IEnumerable<IncapacidadModel> getAllProcedenciaCFDI(string procedencia)
        {
            // Records are fetched by procedencia only and converted with the same collection
            // mapper as getAll.
            var incapacidades = _incapacidadesRepository.findAllProcedencia(procedencia);

            var incapacidadesModel = incapacidades.MapingIEnumerableEntitiesToModel();

            return incapacidadesModel;
        }
        #endregion

        #endregion
    }
}
