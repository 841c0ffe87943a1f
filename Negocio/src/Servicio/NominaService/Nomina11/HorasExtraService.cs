/*
 * Passes HorasExtra records between callers and an IHorasExtraRepository, mapping models to
 * entities for update and entities back to models for every repository read. Add and addAsync take
 * the entity type as is and hand it straight to the repository. One repository instance is fixed
 * at construction and shared by every method. The in-memory filter method works only on a list the
 * caller provides and does not query the repository.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using Common.src.Model.Nomina._1_1;
using Negocio.src.Mappers.CFDIApi.Nomina11;
using Common.src.Model.Nomina;
using Common.src.Model.Configuraciones;
using AccesoDatos.Repositorios.Nomina.Nomina11;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Negocio.src.Contratos.Nomina.Nomina11;

namespace Negocio.src.Servicio.NominaService.Nomina11
{
    public class HorasExtraService : IHorasExtraService
    {
        #region ATRIBUTOS
        private IHorasExtraRepository _horasExtraRepository;
        #endregion
        #region METODOS
        /***************************************************************************************************/
        public HorasExtraService(IDbConnection connection, Configuracion configuracion, IHorasExtraRepository horasExtraRepository = null)
        {
            // The caller's repository is preferred when it is not null. Otherwise a
            // HorasExtraRepository is created over the connection returned by
            // ConexionDbUtils.validarConexion, together with the configuration.
            _horasExtraRepository = horasExtraRepository != null ? horasExtraRepository : new HorasExtraRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        /***************************************************************************************************/
        #region Escribir
        public bool update(HorasExtraModel value)
        {
            // Rejecting null before calling MapingModelToEntities keeps a null model from reaching
            // the mapper.
            if (value == null) throw new ArgumentNullException(nameof(value));

            bool result = false;

            var entityMapped = value.MapingModelToEntities();

            // The bool from the repository's update is the method's result, with no further
            // processing.
            result = _horasExtraRepository.update(entityMapped);

            return result;
        }
        /***************************************************************************************************/
        public int add(HorasExtra value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int result = 0;
            // The entity goes to the repository unmapped, since add's parameter is already the
            // entity type.
            _horasExtraRepository.add(value);
            return result;
        }
        public async Task<int> addAsync(HorasExtra value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;
            // Exceptions thrown by the repository's asynchronous add propagate through this
            // awaited call.
            await _horasExtraRepository.addAsync(value);
            return id;
        }
        /***************************************************************************************************/
        public bool delete(string Value)
        {
            // No argument validation happens here, so null or unknown ids behave however the
            // repository handles them.
            var result = _horasExtraRepository.delete(Value);

            return result;
        }

        public bool delete(string uuid, string procedencia)
        {
            var result = _horasExtraRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);

            return result;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Removes by procedencia alone, so it can reach more rows than the two-argument delete
            // overload.
            var result = _horasExtraRepository.deleteWhereProcedencia(procedencia);

            return result;
        }

        public bool deleteAll()
        {
            return _horasExtraRepository.deleteAll();
        }
        #endregion

        #region Leer
        /***************************************************************************************************/
        public HorasExtraModel get(string Id)
        {
            var horasExtra = _horasExtraRepository.findOne(Id);

            // The single entity is converted to a model by the Nomina11 mapper extension.
            var horasExtraModel = horasExtra.MapingEntitiesToModel();

            return horasExtraModel;
        }
        /***************************************************************************************************/
        public IEnumerable<HorasExtraModel> getAll()
        {
            var horasExtras = _horasExtraRepository.findAll();

            var horasExtraModels = horasExtras.MapingIEnumerableEntitiesToModel();

            return horasExtraModels;
        }

        public IEnumerable<HorasExtraModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            IEnumerable<HorasExtra> horasExtras = _horasExtraRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);

            IEnumerable<HorasExtraModel> horasExtraModels = horasExtras.MapingIEnumerableEntitiesToModel();

            return horasExtraModels;
        }

        /// <summary>
        /// The parameter order here is uuid and then idGuidNomina, which is the reverse of the
        /// order in the deduction service's method with the same name.
        /// </summary>
        public IEnumerable<HorasExtraModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<HorasExtraModel> horasExtras, string uuid, string idGuidNomina, string TipoProcedencia)
        {
            // All three fields must match, and string equality treats null as a value, so passing
            // a null uuid selects items whose UUID is null. A null list makes LINQ's Where throw
            // ArgumentNullException. ToList takes a snapshot, so later edits to the source list do
            // not change the result.
            IEnumerable<HorasExtraModel> horasExtraModels = horasExtras.Where(horasExtra => horasExtra.UUID == uuid && horasExtra.IdGuidNomina == idGuidNomina && horasExtra.Procedencia == TipoProcedencia).ToList();

            return horasExtraModels;
        }

        public IEnumerable<HorasExtraModel> getAllProcedenciaCFDI(string procedencia)
        {
            var horasExtras = _horasExtraRepository.findAllProcedencia(procedencia);

            // Entities filtered by procedencia are mapped the same way as in getAll.
            var horasExtrasModel = horasExtras.MapingIEnumerableEntitiesToModel();

            return horasExtrasModel;
        }
        #endregion

        #endregion
    }
}
