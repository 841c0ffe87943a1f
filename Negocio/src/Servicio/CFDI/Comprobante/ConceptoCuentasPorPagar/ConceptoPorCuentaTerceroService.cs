/*
 * Business-layer services for PorCuentaTercero concept records and their
 * PorCuentaTerceroTrasladado children, each wrapping a repository and mapping entities to models
 * on reads and models to entities on update. ConceptoPorCuentaTerceroService also holds a retained
 * service and a transferred service built from the same connection and configuracion, and each of
 * its delete methods calls those child services before deleting its own rows. The add methods skip
 * the repository on null input and otherwise return the id the repository gives back. The
 * trasladado service can also filter an already loaded list of models in memory.
 */
namespace Negocio.src.Servicio.CFDI.Comprobante.ConceptoCuentasPorPagar
{
    using System.Data;
    using System.Linq;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Common.src.Entidades;
    using Common.src.Model.Configuraciones;
    using Common.src.Utilerias;
    using Common.src.Model.ConceptoPorCuentaParte;
    using Negocio.src.Contratos;
    using Negocio.src.Mapping.CFDIApi;
    using AccesoDatos.src.Contratos;
    using AccesoDatos.src.Repositorios;

    public class ConceptoPorCuentaTerceroService : IConceptoPorCuentaTerceroService
    {
        private IConceptoPorCuentaTerceroRepository _conceptoPorCuentaTerceroRepository;
        /// <summary>
        /// Child services whose rows are deleted together with the parent records; they are used
        /// only by the delete methods.
        /// </summary>
        private IConceptoPorCuentaTerceroRetenidoService _conceptoPorCuentaTerceroRetenidoService;
        private IConceptoPorCuentaTerceroTrasladadoService _conceptoPorCuentaTerceroTrasladadoService;

        /// <summary>
        /// Only the parent repository can be injected; when it is omitted, the connection first
        /// passes through ConexionDbUtils.validarConexion. The two child services are built here
        /// from the raw connection each time, so a test cannot replace them through this
        /// constructor.
        /// </summary>
        public ConceptoPorCuentaTerceroService(IDbConnection connection, Configuracion configuracion, IConceptoPorCuentaTerceroRepository conceptoPorCuentaTerceroRepository = null)
        {
            _conceptoPorCuentaTerceroRepository = conceptoPorCuentaTerceroRepository ?? new ConceptoPorCuentaTerceroRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _conceptoPorCuentaTerceroRetenidoService = new ConceptoPorCuentaTerceroRetenidoService(connection, configuracion);
            _conceptoPorCuentaTerceroTrasladadoService = new ConceptoPorCuentaTerceroTrasladadoService(connection, configuracion);
        } //Constructor

        #region Metodos_CFDI
        public int add(PorCuentaTercero value)
        {
            int id = 0;
            // A null value returns 0 without calling the repository; otherwise id takes whatever
            // the repository's add returns.
            if (value != null)
            {
                {
                    id = _conceptoPorCuentaTerceroRepository.add(value);
                }
            }

            return id;
        } //add

        public async Task<int> addAsync(PorCuentaTercero value)
        {
            int id = 0;
            // Same null rule as add: null gives a completed task with 0 and no repository call.
            if (value != null)
            {
                {
                    id = await _conceptoPorCuentaTerceroRepository.addAsync(value);
                }
            }

            return id;
        } //addAsync

        /// <summary>
        /// Child rows for the uuid and procedencia are removed first, trasladado then retenido, and
        /// only the parent repository's result is returned. The children's booleans are discarded,
        /// so a true here says nothing about whether child deletions succeeded.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            _conceptoPorCuentaTerceroTrasladadoService.delete(uuid, procedencia);
            _conceptoPorCuentaTerceroRetenidoService.delete(uuid, procedencia);
            return _conceptoPorCuentaTerceroRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        } //delete

        /// <summary>
        /// Same cascade as the overload above, keyed on uuid alone, so child rows of that uuid go
        /// regardless of procedencia.
        /// </summary>
        public bool delete(string uuid) 
        {
            _conceptoPorCuentaTerceroTrasladadoService.delete(uuid);
            _conceptoPorCuentaTerceroRetenidoService.delete(uuid);
            return _conceptoPorCuentaTerceroRepository.delete(uuid);
        } //delete

        /// <summary>
        /// Here retenido is cleared before trasladado, the reverse of the order in the delete
        /// overloads; the parent table is still cleared last.
        /// </summary>
        public bool deleteAll()
        {
            _conceptoPorCuentaTerceroRetenidoService.deleteAll();
            _conceptoPorCuentaTerceroTrasladadoService.deleteAll();
            return _conceptoPorCuentaTerceroRepository.deleteAll();
        } //deleteAll

        /// <summary>
        /// Deletes by procedencia in three steps, retenido, then trasladado, then the parent, and
        /// returns only the parent's result.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            _conceptoPorCuentaTerceroRetenidoService.deleteByProcedencia(procedencia);
            _conceptoPorCuentaTerceroTrasladadoService.deleteByProcedencia(procedencia);
            return _conceptoPorCuentaTerceroRepository.deleteWhereProcedencia(procedencia);
        } //deleteByProcedencia

        public PorCuentaTerceroModel get(string id)
        {
            // The parameter named id is passed to findOne, the same lookup the other services key
            // on uuid.
            var conceptoPorCuentaTercero = _conceptoPorCuentaTerceroRepository.findOne(id);
            var model = conceptoPorCuentaTercero.MapingEntitiesToModel();
            return model;
        } //get

        public IEnumerable<PorCuentaTerceroModel> getAll()
        {
            var enumConceptoPorCuentaTercero = _conceptoPorCuentaTerceroRepository.findAll();
            var enumConceptoPorCuentaTerceroModel = enumConceptoPorCuentaTercero.MapingIEnumerableEntitiesToModel();
            return enumConceptoPorCuentaTerceroModel;
        } //getAll

        public IEnumerable<PorCuentaTerceroModel> getAllProcedenciaCFDI(string procedencia)
        {
            var enumConceptoPorCuentaTercero = _conceptoPorCuentaTerceroRepository.findAllProcedencia(procedencia);
            var enumConceptoPorCuentaTerceroModel = enumConceptoPorCuentaTercero.MapingIEnumerableEntitiesToModel();
            return enumConceptoPorCuentaTerceroModel;
        } //getAllProcedenciaCFDI

        /// <summary>
        /// Returns one model, mapped from the single entity that findAnByUUIDAndProcedencia gives
        /// for the uuid and procedencia pair.
        /// </summary>
        public PorCuentaTerceroModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var enumConceptoPorCuentaTercero = _conceptoPorCuentaTerceroRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            var enumConceptoPorCuentaTerceroModel = enumConceptoPorCuentaTercero.MapingEntitiesToModel();
            return enumConceptoPorCuentaTerceroModel;
        } //getListByUUIDAndProcedenciaCFDI

        public bool update(PorCuentaTerceroModel value)
        {
            // The model is converted back to an entity first because the repository works only
            // with entities.
            var entidad = value.MapingModelToEntities();
            return _conceptoPorCuentaTerceroRepository.update(entidad);
        } //update
        #endregion
    } //ConceptoPorCuentaTerceroService

    /// <summary>
    /// Same repository-plus-mapping shape as the parent service, but with no child services, so its
    /// deletes affect only its own repository.
    /// </summary>
    public class ConceptoPorCuentaTerceroTrasladadoService : IConceptoPorCuentaTerceroTrasladadoService
    {
        private IConceptoPorCuentaTerceroTrasladadoRepository _conceptoPorCuentaTerceroTrasladadoRepository;

        /// <summary>
        /// The repository can be injected; otherwise one is built with the connection checked by
        /// ConexionDbUtils.validarConexion.
        /// </summary>
        public ConceptoPorCuentaTerceroTrasladadoService(IDbConnection connection, Configuracion configuracion, IConceptoPorCuentaTerceroTrasladadoRepository conceptoPorCuentaTerceroTrasladadoRepository = null)
        {
            _conceptoPorCuentaTerceroTrasladadoRepository = conceptoPorCuentaTerceroTrasladadoRepository ?? new ConceptoPorCuentaTerceroTrasladadoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        } //Constructor

        #region Metodos_CFDI
        public int add(PorCuentaTerceroTrasladado value)
        {
            int id = 0;
            // Null input returns 0 and skips the insert.
            if (value != null)
            {
                {
                    id = _conceptoPorCuentaTerceroTrasladadoRepository.add(value);
                }
            }

            return id;
        } //add

        public async Task<int> addAsync(PorCuentaTerceroTrasladado value)
        {
            int id = 0;
            if (value != null)
            {
                {
                    id = await _conceptoPorCuentaTerceroTrasladadoRepository.addAsync(value);
                }
            }

            return id;
        } //addAsync

        /// <summary>
        /// The parent service calls this during its own delete with the same uuid and procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _conceptoPorCuentaTerceroTrasladadoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        } //delete

        public bool delete(string uuid)
        {
            return _conceptoPorCuentaTerceroTrasladadoRepository.delete(uuid);
        } //delete

        public bool deleteAll()
        {
            return _conceptoPorCuentaTerceroTrasladadoRepository.deleteAll();
        } //deleteAll

        public bool deleteByProcedencia(string procedencia)
        {
            return _conceptoPorCuentaTerceroTrasladadoRepository.deleteWhereProcedencia(procedencia);
        } //deleteByProcedencia

        public PorCuentaTerceroTrasladadoModel get(string id)
        {
            var conceptoPorCuentaTercero = _conceptoPorCuentaTerceroTrasladadoRepository.findOne(id);
            var model = conceptoPorCuentaTercero.MapingEntitiesToModel();
            return model;
        } //get

        public IEnumerable<PorCuentaTerceroTrasladadoModel> getAll()
        {
            var enumConceptoPorCuentaTercero = _conceptoPorCuentaTerceroTrasladadoRepository.findAll();
            var enumConceptoPorCuentaTerceroModel = enumConceptoPorCuentaTercero.MapingIEnumerableEntitiesToModel();
            return enumConceptoPorCuentaTerceroModel;
        } //getAll

        public IEnumerable<PorCuentaTerceroTrasladadoModel> getAllProcedenciaCFDI(string procedencia)
        {
            var enumConceptoPorCuentaTercero = _conceptoPorCuentaTerceroTrasladadoRepository.findAllProcedencia(procedencia);
            var enumConceptoPorCuentaTerceroModel = enumConceptoPorCuentaTercero.MapingIEnumerableEntitiesToModel();
            return enumConceptoPorCuentaTerceroModel;
        } //getAllProcedenciaCFDI

        public PorCuentaTerceroTrasladadoModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            // The single matching entity is mapped to one model, as in the parent service's method
            // of the same name.
            var enumConceptoPorCuentaTercero = _conceptoPorCuentaTerceroTrasladadoRepository.findAnByUUIDAndProcedencia(uuid, procedencia);
            var enumConceptoPorCuentaTerceroModel = enumConceptoPorCuentaTercero.MapingEntitiesToModel();
            return enumConceptoPorCuentaTerceroModel;
        } //getListByUUIDAndProcedenciaCFDI

        public bool update(PorCuentaTerceroTrasladadoModel value)
        {
            var entidad = value.MapingModelToEntities();
            return _conceptoPorCuentaTerceroTrasladadoRepository.update(entidad);
        } //update

        /// <summary>
        /// Filters a list the caller already holds, with no repository access. All three conditions
        /// must match, and the string == comparison is ordinal and case-sensitive: with uuid "A",
        /// IdPorCuentaTercero "1" and TipoProcedencia "X", a record whose Procedencia is "x" is
        /// left out. Where is lazy, so the filter runs only when the result is enumerated, and it
        /// sees any changes made to the source list before then.
        /// </summary>
        public IEnumerable<PorCuentaTerceroTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PorCuentaTerceroTrasladadoModel> trasladados, string uuid, string IdPorCuentaTercero, string TipoProcedencia)
        {
            IEnumerable<PorCuentaTerceroTrasladadoModel> respuesta = null;
            respuesta = trasladados.Where(trasladadoCFDI => trasladadoCFDI.UUID == uuid && 
                                                                trasladadoCFDI.IdPorCuentaTercero == IdPorCuentaTercero &&
                                                                trasladadoCFDI.Procedencia == TipoProcedencia);
            return respuesta;
        } //getListWhereUUIDAndIdConceptoAndTipoProcedencia
        #endregion
    } //ConceptoPorCuentaTerceroTrasladadoService
} //ConceptoCuentasPorPagar
