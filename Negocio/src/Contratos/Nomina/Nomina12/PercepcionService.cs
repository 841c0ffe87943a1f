/*
 * Provides the business-layer operations for payroll income items ("Percepcion"), mapping between
 * repository entities and PercepcionModel objects. Most reads and writes go straight to
 * IPercepcionRepository. Deletes by procedencia and deleteAll first clear the share-award and
 * overtime child services, then the income rows. The nested lookup loads the income items under a
 * parent key and fills each one with its share awards and overtime from the two child services.
 * The remaining methods filter in-memory collections, or pass search parameters to the repository
 * and map the results.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Repositorios.Nomina.Nomina12;
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Mappers.CFDIApi.Nomina12;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Nomina.Nomina12
{
    public partial interface IPercepcionService : IMasterService_CFDI<Percepcion,PercepcionModel> { }
}


namespace Negocio.Servicio.NominaService.Nomina12
{
    /// <summary>
    /// Implements IPercepcionService; its three collaborators are fixed at construction and shared
    /// by every method.
    /// </summary>
    public class PercepcionService : IPercepcionService
    {
        #region Queries
    

        /// <summary>
        /// Holds the data access for income rows; every read and write of this service's own table
        /// goes through it.
        /// </summary>
        private IPercepcionRepository _percepcionRepository;
        /// <summary>
        /// Child service for share awards tied to an income item; used in the nested lookup and in
        /// both bulk deletes.
        /// </summary>
        private IAccionesOTitulosService _accionesTitulosService;
        /// <summary>
        /// Child service for overtime entries tied to an income item; used in the same places as
        /// the share-award service.
        /// </summary>
        private IHorasExtraService _horasExtraService;

        #endregion
        #region Constructores
        /// <summary>
        /// Any dependency passed in is used as given; each one left null is built from the same
        /// connection, passed through ConexionDbUtils.validarConexion, and the same configuration.
        /// </summary>
        public PercepcionService(IDbConnection connection, Configuracion configuracion, IPercepcionRepository percepcionRepository = null, IAccionesOTitulosService accionesTitulosService = null, IHorasExtraService horasExtraService = null)
        {
            // AccesoDatos.Repositorios.Nomina.Nomina12             
            this._percepcionRepository = percepcionRepository ?? new PercepcionRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            this._accionesTitulosService = accionesTitulosService ?? new AccionesOTitulosService(ConexionDbUtils.validarConexion(connection), configuracion);
            this._horasExtraService = horasExtraService ?? new HorasExtraService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        #endregion
        #region Metodos Para CRUD

        #region Update
        /// <summary>
        /// Maps the model to an entity with PercepcionExtension.MapingModelToEntities and returns
        /// the repository's update result unchanged.
        /// </summary>
        public bool update(PercepcionModel value)
        {

            if (value == null)
                throw new ArgumentNullException(nameof(value));

            bool flatResult = false;

            Percepcion response = PercepcionExtension.MapingModelToEntities(value);
            flatResult = _percepcionRepository.update(response);

            return flatResult;
        }

        #endregion
        #region Add
        /// <summary>
        /// Passes the entity to the repository; the repository's own return value is not used, so
        /// the result is the local id, which is set to 0 and never changed.
        /// </summary>
        public int add(Percepcion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;

            _percepcionRepository.add(value);

            return id;
        }

        /// <summary>
        /// Asynchronous form of add. The repository call is awaited before the method returns the
        /// same local id.
        /// </summary>
        public async Task<int> addAsync(Percepcion value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            int id = 0;

            await _percepcionRepository.addAsync(value);

            return id;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes one income row through the repository by the given key. Child share-award and
        /// overtime rows are not touched here.
        /// </summary>
        public bool delete(String Value)
        {

            bool flat = false;

            flat = _percepcionRepository.delete(Value);

            return flat;
        }
        /// <summary>
        /// Deletes the income rows that match both the UUID and the procedencia. This is done in
        /// one repository call.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _percepcionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }
        /// <summary>
        /// Runs in a fixed order: share awards, then overtime, then income rows. Each call
        /// overwrites flat, so the returned value is only the income-row delete's result.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool flat = false;
            flat = _accionesTitulosService.deleteByProcedencia(procedencia);
            flat = _horasExtraService.deleteByProcedencia(procedencia);
            flat = _percepcionRepository.deleteWhereProcedencia(procedencia);
            return flat;
        }
        /// <summary>
        /// Same order as deleteByProcedencia, but with no filter. The result again reflects only
        /// the last delete.
        /// </summary>
        public bool deleteAll()
        {

            bool flat = false;

            flat = _accionesTitulosService.deleteAll();
            flat = _horasExtraService.deleteAll();
            flat = _percepcionRepository.deleteAll();

            return flat;

        }
        #endregion

        #region Find
        /// <summary>
        /// Reads one entity by Id and maps it with MapingEntitiesToModel. No null check is made on
        /// the repository result before the mapping call.
        /// </summary>
        public PercepcionModel get(string Id)
        {
            PercepcionModel model = null;

            Percepcion response = _percepcionRepository.findOne(Id);
            model = response.MapingEntitiesToModel();

            return model;
        }
        /// <summary>
        /// Loads every income row and maps the whole sequence to models.
        /// </summary>
        public IEnumerable<PercepcionModel> getAll()
        {

            IEnumerable<PercepcionModel> listModel = null;

            IEnumerable<Percepcion> response = _percepcionRepository.findAll();
            listModel = response.MapingIEnumerableEntitiesToModel();

            return listModel;

        }

     
        #endregion

        #endregion
        #region Funciones Propias de la tabla 

        /// <summary>
        /// Loads the income items whose IdGuidPercepciones equals UUIDRelacion. For each
        /// item it attaches the share awards and overtime whose relation key is that item's
        /// IdGuidPercepcion. This costs two extra lookups per item, so 50 items mean 100 child
        /// queries.
        /// </summary>
        public IEnumerable<PercepcionModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia) 
        {              
            // Reads the full table and filters in memory by IdGuidPercepciones. A table of 10,000
            // rows with 3 matches still maps all 10,000 before the loop runs.
            var percepcionesModelList = new List<PercepcionModel>();            
            var entitiesPercepcionesModelResponse = _percepcionRepository.findAll();
            var percepcionesModelResponse = entitiesPercepcionesModelResponse.MapingIEnumerableEntitiesToModel().Where(p => p.IdGuidPercepciones == UUIDRelacion);
            foreach (var percepcion in percepcionesModelResponse)
            {                
                string IdGuidPercepcion = percepcion.IdGuidPercepcion;

                // The child is keyed by this item's IdGuidPercepcion. UUID and TipoProcedencia are
                // passed through unchanged.
                var accionTitulo = _accionesTitulosService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(IdGuidPercepcion, UUID, TipoProcedencia);                
                if (accionTitulo != null)
                {
                    // Assigned only when non-null; otherwise AccionTitulo keeps whatever the
                    // mapper set.
                    percepcion.AccionTitulo = accionTitulo;                    
                }

                var horasExtraList = _horasExtraService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(IdGuidPercepcion, UUID, TipoProcedencia);                
                if (horasExtraList != null)
                {                    
                    // An empty overtime result leaves HorasExtras as mapped. Only a sequence with
                    // at least one entry replaces it.
                    if (horasExtraList.Count() > 0)
                    {
                        percepcion.HorasExtras = horasExtraList.ToList();
                    }                    
                }

                percepcionesModelList.Add(percepcion);
            }

            return percepcionesModelList;
        }


        public IEnumerable<PercepcionModel> getListWhereUUIDAndIdGuidAndTipoProcedencia(IEnumerable<PercepcionesModel> percepcionesModel, IEnumerable<PercepcionModel> percepcionModel,string idGuidNomina, string uuid, string tipoProcedencia)
        {
            IEnumerable<PercepcionModel> percepcionModelResponse = null;

            // If any of the five arguments is null, the method returns null instead of an empty
            // sequence.
            if(percepcionesModel != null && percepcionModel != null && idGuidNomina != null && uuid != null && tipoProcedencia != null)
            {
                // Joins income items to their parent groups on UUID, then keeps pairs where the
                // item's Procedencia and the group's IdGuidNomina match the arguments and both
                // share IdGuidPercepciones. An item that matches two group rows appears twice. The
                // query is deferred, so it runs when the caller enumerates it.
                percepcionModelResponse = 
                from percepcion in percepcionModel
                join percepciones in percepcionesModel on percepcion.UUID equals percepciones.UUID
                where percepcion.Procedencia == tipoProcedencia && percepciones.IdGuidNomina == idGuidNomina && percepcion.IdGuidPercepciones == percepciones.IdGuidPercepciones
                select new PercepcionModel()
                {
                    // Only these seven fields are copied; AccionTitulo, HorasExtras, UUID and
                    // Procedencia are not carried into the result.
                    TipoPercepcion = percepcion.TipoPercepcion,
                    Clave = percepcion.Clave,
                    Concepto = percepcion.Concepto,
                    ImporteGravado = percepcion.ImporteGravado,
                    ImporteExento = percepcion.ImporteExento,
                    IdGuidPercepcion = percepcion.IdGuidPercepcion,
                    IdGuidPercepciones = percepcion.IdGuidPercepciones
                };                

                // The join has already captured both source sequences, so clearing these
                // parameters does not change the returned query.
                percepcionesModel = null;
                percepcionModel = null;               
            }

            return percepcionModelResponse;
        }


        public IEnumerable<PercepcionModel> getAllProcedenciaCFDI(string procedencia)
        {
            IEnumerable<PercepcionModel> percepcionesModel = null;
            // Filtering by procedencia happens in the repository; this method only maps the rows
            // it returns.
            IEnumerable<Percepcion> percepcionesEntitiesModel = _percepcionRepository.findAllProcedencia(procedencia);
            percepcionesModel = percepcionesEntitiesModel.MapingIEnumerableEntitiesToModel();
            return percepcionesModel;
        }

        public IEnumerable<PercepcionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            
            IEnumerable<PercepcionModel> percepcionModel = null;
            // The sort order is always "ASC" here. Use findAllProcedenciaClaveFull to choose the
            // order.
            var percepcionEntity = _percepcionRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");

            percepcionModel = percepcionEntity.MapingIEnumerableEntitiesToModel();
            return percepcionModel;
        }

        public IEnumerable<PercepcionModel> findAllProcedenciaClaveFull(string procedencia, bool claveNomina, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {

            IEnumerable<PercepcionModel> percepcionModel = null;
            // Runs the same repository query as the report method below; claveNomina and orderBy
            // are passed straight through.
            var percepcionEntity = _percepcionRepository.findAllProcedenciaClaveFull(procedencia, parametrosBusquedaSQL, claveNomina, orderBy);

            percepcionModel = percepcionEntity.MapingIEnumerableEntitiesToModel();
            return percepcionModel;
        }

        public IEnumerable<PercepcionReporteModel> findAllProcedenciaReporteClaveFull(string procedencia, bool claveNomina, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {

            IEnumerable<PercepcionReporteModel> percepcionReporteModel = null;
            // Uses the same query as findAllProcedenciaClaveFull, but maps the rows to
            // PercepcionReporteModel through MapingIEnumerableEntitiesToReporteModel.
            var percepcionEntity = _percepcionRepository.findAllProcedenciaClaveFull(procedencia, parametrosBusquedaSQL, claveNomina, orderBy);

            percepcionReporteModel = percepcionEntity.MapingIEnumerableEntitiesToReporteModel();
            return percepcionReporteModel;
        }



        #endregion

    }
}
