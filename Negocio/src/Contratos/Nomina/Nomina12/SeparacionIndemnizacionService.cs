/*
 * Saves, removes and reads severance-payment records for payroll receipts by passing each request
 * to one repository and mapping between SeparacionIndemnizacion entities and
 * SeparacionIndemnizacionModel. The constructor fixes the repository once, and every other method
 * makes a single call to it. Update maps a model to an entity before that call, and the read
 * methods map entities back to models after it. Deletes can target one key, a receipt UUID
 * together with an origin, an origin alone, or the whole table.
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



namespace Negocio.src.Contratos.Nomina.Nomina12
{
    public partial interface ISeparacionIndemnizacionService: IMasterService_CFDI<SeparacionIndemnizacion, SeparacionIndemnizacionModel>  {}
}


namespace Negocio.Servicio.NominaService.Nomina12
{
    /// <summary>
    /// Business service for a receipt's severance payments. It works on a single table with no
    /// child records.
    /// </summary>
    public class SeparacionIndemnizacionService : ISeparacionIndemnizacionService
    {
        #region Queries    

        /// <summary>
        /// This is the only state the service holds. It is set once in the constructor and used by
        /// every method, so an injected repository handles all data access for the instance.
        /// </summary>
        private ISeparacionIndemnizacionRepository _separacionIndemnizacionRepository;

        #endregion
        #region Constructores
        /// <summary>
        /// Without an injected repository, one is built over the validated connection.
        /// </summary>
        public SeparacionIndemnizacionService(IDbConnection connection, Configuracion configuracion, ISeparacionIndemnizacionRepository separacionIndemnizacionRepository = null)
        {
            // AccesoDatos.Repositorios.Nomina.Nomina12
            this._separacionIndemnizacionRepository = separacionIndemnizacionRepository ?? new SeparacionIndemnizacionRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }
        #endregion
        #region Metodos Para CRUD

        #region Update
        public bool update(SeparacionIndemnizacionModel value)
        {


            // A null model is rejected here, before the mapper or the repository sees it.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            bool flatResult = false;

            // The entity is built by SeparacionIndemimnizacionExtension.MapingModelToEntities, so
            // the repository receives only the fields that mapper copies from the model.
            SeparacionIndemnizacion response = SeparacionIndemimnizacionExtension.MapingModelToEntities(value);
            // The repository's flag is returned unchanged. No extra check is applied on top of it.
            flatResult = _separacionIndemnizacionRepository.update(response);

            return flatResult;
        }

        #endregion
        #region Add
        /// <summary>
        /// The repository's result is ignored, so this always returns 0.
        /// </summary>
        public int add(SeparacionIndemnizacion value)
        {
            // A null entity fails here, so no insert is attempted.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;

            _separacionIndemnizacionRepository.add(value);

            return id;
        }

        /// <summary>
        /// Returns 0 once the insert finishes, not the generated key.
        /// </summary>
        public  async  Task<int> addAsync(SeparacionIndemnizacion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;

            // Because the insert is awaited, any exception it raises surfaces on the task returned
            // to the caller.
            await _separacionIndemnizacionRepository.addAsync(value);

            return id;
        }
        #endregion

        #region Delete
        public bool delete(String Value)
        {

            bool flat = false;

            flat = _separacionIndemnizacionRepository.delete(Value);

            return flat;
        }
        /// <summary>
        /// Only rows matching both the receipt UUID and the origin are targeted, so rows for the
        /// same receipt under another origin stay in place.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _separacionIndemnizacionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        /// <summary>
        /// Unlike the income-item service, there are no child rows to remove before the main table.
        /// </summary>
        public bool deleteByProcedencia( string procedencia)
        {
            return _separacionIndemnizacionRepository.deleteWhereProcedencia(procedencia);
        }
        /// <summary>
        /// The whole table is cleared in one repository call, and that call's flag is the result.
        /// </summary>
        public bool deleteAll()
        {
            return _separacionIndemnizacionRepository.deleteAll();

        }
        #endregion

        #region Find
        public SeparacionIndemnizacionModel get(string Id)
        {

            SeparacionIndemnizacionModel model = null;

            SeparacionIndemnizacion entitiesResponse = _separacionIndemnizacionRepository.findOne(Id);
            // The extension mapper turns the found entity into the model handed back to the
            // caller.
            model = entitiesResponse.MapingEntitiesToModel();

            return model;
        }
        public IEnumerable<SeparacionIndemnizacionModel> getAll()
        {
            IEnumerable<SeparacionIndemnizacionModel> listModel = null;

            IEnumerable<SeparacionIndemnizacion> entitiesResponse = _separacionIndemnizacionRepository.findAll();
            // Every entity from findAll goes through the sequence mapper, and the mapped sequence
            // is returned as the mapper builds it.
            listModel = entitiesResponse.MapingIEnumerableEntitiesToModel();

            return listModel;

        }        
        #endregion
        #endregion

        #region  Funciones Propias de la tabla        
        /// <summary>
        /// Returns one model rather than a list, despite the method name. It maps whatever single
        /// entity the repository finds for the relation, receipt and origin.
        /// </summary>
        public SeparacionIndemnizacionModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {

            var listModel = new SeparacionIndemnizacionModel();
            // The repository receives the relation key, the receipt UUID and the origin in the
            // same order they arrive here.
            var listEntity = _separacionIndemnizacionRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);

            listModel = listEntity.MapingEntitiesToModel();
            return listModel;
        }


        /// <summary>
        /// The sort order is fixed to ascending.
        /// </summary>
        public IEnumerable<SeparacionIndemnizacionModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            IEnumerable<SeparacionIndemnizacionModel> listModel = null;
            // The caller's search parameters are passed through untouched, together with the
            // origin.
            var listEntity = _separacionIndemnizacionRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            listModel = listEntity.MapingIEnumerableEntitiesToModel();
            return listModel;
        }

        #endregion

    }
}
