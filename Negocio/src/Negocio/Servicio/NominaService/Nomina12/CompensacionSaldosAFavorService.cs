/*
 * Exposes CRUD and lookup operations for compensación de saldos a favor records, passing every
 * call to one repository. Writes take either the entity (add, addAsync) or the model, which update
 * maps to an entity first. Reads map the repository's entities back to models with the Nomina12
 * mapper extensions. Deletes can target one id, a UUID plus procedencia pair, a whole procedencia
 * or the full table. The repository is fixed at construction and shared by all calls.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Repositorios.Nomina.Nomina12;
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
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
    /// <summary>
    /// ICompensacionSaldosAFavorService, 
    /// </summary>
    public class CompensacionSaldosAFavorService : ICompensacionSaldosAFavorService
        , IMasterService_CFDI<CompensacionSaldosFavor, CompensacionSaldosFavorModel>
        , IGetUUIDRelacionUUIDProcedencia<CompensacionSaldosFavorModel>
        , IAddAsync<CompensacionSaldosFavor>
    {
        /// <summary>
        /// Assigned once in the constructor and used by every method. The constructor falls back to
        /// a new repository, so this field is set even when no repository is injected.
        /// </summary>
        private ICompensacionSaldosAFavorRepository _compensacionSaldosAFavorRepository;

        /// <summary>
        /// A caller can inject a repository. When none is given, a
        /// CompensacionSaldosAFavorRepositoy is built from the configuration and from the
        /// connection after it passes through ConexionDbUtils.validarConexion.
        /// </summary>
        public CompensacionSaldosAFavorService(
            IDbConnection connection
            , Configuracion configuracion
            , ICompensacionSaldosAFavorRepository compensacionSaldosAFavorRepositoy = null)
        {
            _compensacionSaldosAFavorRepository =
               compensacionSaldosAFavorRepositoy
               ?? new CompensacionSaldosAFavorRepositoy(
                       Connection: Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                       configuracion: configuracion
                   );
        }

        /// <summary>
        /// Maps the model to its entity and returns the repository's update result. A null model
        /// throws ArgumentNullException before any mapping or repository call.
        /// </summary>
        public bool update(CompensacionSaldosFavorModel value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            var entreCompensacionSaldosFavor = value.MapingModelToEntities();
            return _compensacionSaldosAFavorRepository.update(entreCompensacionSaldosFavor);
        }

        /// <summary>
        /// Returns the id that the repository's add reports for the inserted row.
        /// </summary>
        public int add(CompensacionSaldosFavor value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int id = 0;
            id = _compensacionSaldosAFavorRepository.add(value);
            return id;
        }

        /// <summary>
        /// Asynchronous counterpart of add: it awaits the repository's addAsync and returns the id
        /// it reports.
        /// </summary>
        public async Task<int> addAsync(CompensacionSaldosFavor value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int id = 0;
            id = await _compensacionSaldosAFavorRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            bool deleteTemp = false;
            deleteTemp = _compensacionSaldosAFavorRepository.delete(Value);
            return deleteTemp;
        }

        /// <summary>
        /// Deletes only rows that match both the UUID and the procedencia, whereas delete(string)
        /// passes a single value to the repository.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _compensacionSaldosAFavorRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _compensacionSaldosAFavorRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            bool deleteTemp = false;
            deleteTemp = _compensacionSaldosAFavorRepository.deleteAll();
            return deleteTemp;
        }

        public CompensacionSaldosFavorModel get(string Id)
        {
            var compensacionSaldosFavor = _compensacionSaldosAFavorRepository.findOne(Id);
            return compensacionSaldosFavor.MapingEntitiesToModel();
        }

        public IEnumerable<CompensacionSaldosFavorModel> getAll()
        {
            var entreCompensacionSaldosFavor = _compensacionSaldosAFavorRepository.findAll();
            return entreCompensacionSaldosFavor.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Returns a single model, not a list, for the UUID relación, UUID and procedencia triple.
        /// </summary>
        public CompensacionSaldosFavorModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var entreCompensacionSaldosFavor = _compensacionSaldosAFavorRepository.findByUUIRelacionAndUUIDAndProcedencia(
                    UUIDRelacion, UUID, TipoProcedencia);
            return entreCompensacionSaldosFavor.MapingEntitiesToModel();
        }

        /// <summary>
        /// The ordering is always ascending. The search parameters are handed to
        /// findAllProcedenciaFull unchanged.
        /// </summary>
        public IEnumerable<CompensacionSaldosFavorModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var query = _compensacionSaldosAFavorRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return query.MapingIEnumerableEntitiesToModel();
        }
    }
}
