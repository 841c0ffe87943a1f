/*
 * Provides CRUD operations and queries for individual deducción lines of a nómina 1.2 document.
 * Storage goes through a deducción repository, and the Nomina12 mappers convert between entities
 * and models. Most lookups go through the repository: by id, by UUID relación/UUID/procedencia,
 * and by procedencia. One method works only in memory, joining deducción and deducciones models
 * that are already loaded to pick the lines of one nómina. When DeduccionesService is given no
 * detail service, it creates an instance of this class to read and delete the detail lines of its
 * deducciones headers.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Repositorios.Nomina.Nomina122;
using Common.src.Contractos.CRUD.Add;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina._1_2;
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

namespace Negocio.Servicio.NominaService.Nomina12
{
    /// <summary>
    /// DeduccionService
    /// </summary>
    public class DeduccionService : IDeduccionService
        , IMasterService_CFDI<Deduccion, DeduccionModel>
        , IGetListUUIDRelacionUUIDProcedencia<DeduccionModel>
        , IGetListWhereProcedencia<DeduccionModel>, IAddAsync<Deduccion>
    {
        /// <summary>
        /// Assigned once in the constructor, either injected or created there, and shared by every
        /// method.
        /// </summary>
        private IDeduccionRepository _deduccionRepository;

        /// <summary>
        /// A caller can inject the repository. Otherwise a DeduccionRepository is created from the
        /// configuration and from the connection after it passes through
        /// ConexionDbUtils.validarConexion.
        /// </summary>
        public DeduccionService(
            IDbConnection connection
            , Configuracion configuracion
            , IDeduccionRepository deduccionRepository = null)
        {
            _deduccionRepository =
               deduccionRepository
               ?? new DeduccionRepository(
                       Connection: Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                       configuracion: configuracion
                   );
        }

        /// <summary>
        /// Maps the model to an entity and returns the boolean result of the repository's update.
        /// </summary>
        public bool update(DeduccionModel value)
        {
            var entreDeduccionUpdate = value.MapingModelToEntities();
            return _deduccionRepository.update(entreDeduccionUpdate);
        }

        public int add(Deduccion value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int id = 0;
            _deduccionRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(Deduccion value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int id = 0;
            await _deduccionRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            bool deleteTemp = false;
            deleteTemp = _deduccionRepository.delete(Value);
            return deleteTemp;
        }

        /// <summary>
        /// Removes the lines that match both the UUID and the procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _deduccionRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _deduccionRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            bool deleteTemp = false;
            deleteTemp = _deduccionRepository.deleteAll();
            return deleteTemp;
        }

        public DeduccionModel get(string Id)
        {
            var query = _deduccionRepository.findOne(Id);
            return query.MapingEntitiesToModel();
        }

        public IEnumerable<DeduccionModel> getAll()
        {
            var query = _deduccionRepository.findAll();
            return query.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Uses the repository's findAny variant and returns every matching line, so one relación
        /// can yield many deducción models. DeduccionesService calls this with a header's
        /// IdGuidDeducciones as the UUIDRelacion.
        /// </summary>
        public IEnumerable<DeduccionModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var queryDeducciones = _deduccionRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return queryDeducciones.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Filters in memory without touching the database. If any argument is null, it returns
        /// null rather than an empty sequence. The result is a deferred LINQ query, so it is
        /// evaluated on each enumeration and reflects the source collections at that time.
        /// </summary>
        public IEnumerable<DeduccionModel>
            getListWhereUUIDAndIdGuidAndTipoProcedencia(
                IEnumerable<DeduccionesModel> deduccionesModel,
                IEnumerable<DeduccionModel> deduccionModel,
                string idGuidNomina, string uuid, string tipoProcedencia)
        {
            IEnumerable<DeduccionModel> resul = null;
            if (deduccionesModel != null
                && deduccionModel != null
                && idGuidNomina != null
                && uuid != null
                && tipoProcedencia != null)
            {
                // Pairs each deducción with every deducciones header that has the same UUID. It
                // keeps a pair only when the deducción has the requested procedencia, the header
                // belongs to idGuidNomina, and both share IdGuidDeducciones. Example: a line with
                // procedencia P and IdGuidDeducciones G, under a header with IdGuidNomina N and
                // IdGuidDeducciones G, is returned for N and P. The same line joined to a header
                // whose IdGuidDeducciones is H is dropped.
                resul = from c in
                       from deduccion in deduccionModel
                       join deducciones in deduccionesModel
                           on deduccion.UUID equals deducciones.UUID
                       select new
                       {
                           deduccion = deduccion,
                           deducciones = deducciones
                       }
                        where
                        c.deduccion.Procedencia == tipoProcedencia
                        && c.deducciones.IdGuidNomina == idGuidNomina
                        && c.deduccion.IdGuidDeducciones == c.deducciones.IdGuidDeducciones
                        select
                         new DeduccionModel()
                         {
                             TipoDeduccion = c.deduccion.TipoDeduccion,
                             Clave = c.deduccion.Clave,
                             Concepto = c.deduccion.Concepto,
                             Importe = c.deduccion.Importe
                         };
            }

            return resul;
        }

        /// <summary>
        /// Returns every line that the repository finds for the given procedencia, mapped to
        /// models.
        /// </summary>
        public IEnumerable<DeduccionModel> getAllProcedenciaCFDI(string procedencia)
        {
            var query = _deduccionRepository.findAllProcedencia(procedencia);
            return query.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Always requests ascending order and passes the search parameters through unchanged.
        /// </summary>
        public IEnumerable<DeduccionModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var query = _deduccionRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return query.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Adds a SAT clave flag and a caller-chosen order that defaults to "ASC". The repository
        /// takes isClaveSAT as its last argument, after the order.
        /// </summary>
        public IEnumerable<DeduccionModel> findAllProcedenciaClaveFull(string procedencia, bool isClaveSAT, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            var query = _deduccionRepository.findAllProcedenciaClaveFull(procedencia, parametrosBusquedaSQL, orderBy, isClaveSAT);
            return query.MapingIEnumerableEntitiesToModel();
        }
    }
}
