/*
 * Saves, removes and reads subcontracting entries for payroll receipts through one repository,
 * mapping between SubContratacion entities and SubContratacionModel. The constructor fixes the
 * repository, and each other method makes one call to it. Update maps a model to an entity
 * beforehand, and the reads map entities to models afterwards. Deletes work by key, by receipt
 * UUID with origin, by origin, or across the whole table.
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

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    /// <summary>
    /// Besides the shared CRUD contract, the interface adds the relation-lookup and async-add
    /// contracts. Code typed against either narrower interface can therefore use this service.
    /// </summary>
    public interface ISubContratacionService : IMasterService_CFDI<SubContratacion, SubContratacionModel>, IGetListUUIDRelacionUUIDProcedencia<SubContratacionModel>, IAddAsync<SubContratacion> { }
}

namespace Negocio.Servicio.NominaService.Nomina12
{
    /// <summary>
    /// Business service for a receipt's subcontracting entries. It is backed by one repository with
    /// no dependent records.
    /// </summary>
    public class SubContratacionService : ISubContratacionService
    {
        #region Queries

        /// <summary>
        /// This is the sole dependency. Set in the constructor, it receives every read, write and
        /// delete the service performs.
        /// </summary>
        private ISubContratacionRepository _subContratacionRepository;
        #endregion
        #region Constructores
        /// <summary>
        /// A repository is created from the validated connection unless one is supplied.
        /// </summary>
        public SubContratacionService(IDbConnection connection, Configuracion configuracion, ISubContratacionRepository subContratacionRepository = null)
        {

            // AccesoDatos.Repositorios.Nomina.Nomina12             
            this._subContratacionRepository = subContratacionRepository ?? new SubContratacionRepository(ConexionDbUtils.validarConexion(connection), configuracion);

        }

        #endregion
        #region Metodos Para CRUD

        #region Update
        public bool update(SubContratacionModel value)
        {
            // A null model stops here, before any mapping or repository call.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            bool flatResult = false;

            // SubContratacionExtension.MapingModelToEntities builds the entity, so only the fields
            // it copies reach the repository update.
            SubContratacion response = SubContratacionExtension.MapingModelToEntities(value);
            flatResult = _subContratacionRepository.update(response);

            return flatResult;
        }

        #endregion
        #region Add
        /// <summary>
        /// Always returns 0; the key assigned by the insert is not surfaced.
        /// </summary>
        public int add(SubContratacion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;

            _subContratacionRepository.add(value);

            return id;
        }

        /// <summary>
        /// After the awaited insert, this returns 0 regardless of the stored row's key.
        /// </summary>
        public async System.Threading.Tasks.Task<int> addAsync(SubContratacion value)
        {
            // A null entity is rejected before the awaited insert starts.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;

            await _subContratacionRepository.addAsync(value);

            return id;
        }
        #endregion

        #region Delete
        public bool delete(String Value)
        {

            bool flat = false;

            flat = _subContratacionRepository.delete(Value);

            return flat;
        }
        /// <summary>
        /// The delete is narrowed to rows with this receipt UUID and this origin, so other origins
        /// for the receipt are kept.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _subContratacionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        /// <summary>
        /// A single-table delete, so the repository's result is returned directly.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            return _subContratacionRepository.deleteWhereProcedencia(procedencia);
        }
        public bool deleteAll()
        {
            // The table is emptied through the repository, and its flag is returned as is.
            return _subContratacionRepository.deleteAll();



        }
        #endregion

        #region Find
        public SubContratacionModel get(string Id)
        {

            SubContratacionModel model = null;

            SubContratacion response = _subContratacionRepository.findOne(Id);
            // The extension mapper converts the entity from findOne into the returned model.
            model = response.MapingEntitiesToModel();

            return model;
        }
        public IEnumerable<SubContratacionModel> getAll()
        {

            IEnumerable<SubContratacionModel> listModel = null;

            IEnumerable<SubContratacion> response = _subContratacionRepository.findAll();
            listModel = response.MapingIEnumerableEntitiesToModel();

            return listModel;

        }

    
        #endregion


        #endregion

        #region Funciones Propias de la tabla

        /// <summary>
        /// Unlike the severance lookup, several entries may match a relation, receipt and origin,
        /// so a sequence is mapped.
        /// </summary>
        public IEnumerable<SubContratacionModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // findAny returns a sequence for the relation key, receipt UUID and origin. The next
            // line maps that whole sequence, not a single item.
            IEnumerable<SubContratacion> subContratacionEntitys = _subContratacionRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return subContratacionEntitys.MapingIEnumerableEntitiesToModel();

        }




        #endregion
    }
}
