/*
 * Manages deducciones headers of nómina 1.2 documents, and also their deducción detail lines for
 * reads and bulk deletes. Header rows go through a deducciones repository. Detail lines go through
 * an IDeduccionService, which by default is a DeduccionService built from the same connection and
 * configuration. The lookup by UUID relación, UUID and procedencia loads the header first and then
 * attaches its lines, found through the header's IdGuidDeducciones. Bulk deletes by procedencia
 * and the full delete clear detail lines before headers, while deletes by id or by UUID and
 * procedencia touch only the header repository.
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
    /// DeduccionesService
    /// </summary>
    public class DeduccionesService : IDeduccionesService
        , IMasterService_CFDI<Deducciones, DeduccionesModel>
        , IGetUUIDRelacionUUIDProcedencia<DeduccionesModel>
        , IGetListWhereProcedencia<DeduccionesModel>, IAddAsync<Deducciones>
    {
        /// <summary>
        /// Handles header rows; it is assigned in the constructor and used by every method.
        /// </summary>
        private IDeduccionesRepository _deduccionesRepository;
        /// <summary>
        /// Handles the detail lines; it is used by the combined lookup and by both bulk deletes.
        /// </summary>
        private IDeduccionService _deduccionService;

        /// <summary>
        /// Either dependency can be injected. Each missing one is created from the configuration
        /// and from the connection after it passes through ConexionDbUtils.validarConexion.
        /// </summary>
        public DeduccionesService(
            IDbConnection connection
            , Configuracion configuracion
            , IDeduccionesRepository deduccionesRepository = null
            , IDeduccionService deduccionService = null)
        {
            _deduccionesRepository =
               deduccionesRepository
               ?? new DeduccionesRepository(
                       Connection: Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                       configuracion: configuracion
                   );

            _deduccionService =
               deduccionService
               ?? new DeduccionService(
                   Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                   configuracion
                   );
        }

        public bool update(DeduccionesModel value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            var entreDeduccionesUpdate = value.MapingModelToEntities();
            return _deduccionesRepository.update(entreDeduccionesUpdate);
        }

        public int add(Deducciones value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int id = 0;
            _deduccionesRepository.add(value);
            return id;
        }

        public async Task<int> addAsync(Deducciones value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            int id = 0;
            await _deduccionesRepository.addAsync(value);
            return id;
        }

        public bool delete(string Value)
        {
            bool deleteTemp = false;
            deleteTemp = _deduccionesRepository.delete(Value);
            return deleteTemp;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _deduccionesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Deletes the procedencia's detail lines first and its headers second. The flag returned
        /// is the one from the header delete.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool deleteTemp = false;
            deleteTemp = _deduccionService.deleteByProcedencia(procedencia);
            deleteTemp = _deduccionesRepository.deleteWhereProcedencia(procedencia);
            return deleteTemp;
        }

        /// <summary>
        /// Clears all detail lines before all headers. As in deleteByProcedencia, the returned flag
        /// comes from the header delete.
        /// </summary>
        public bool deleteAll()
        {
            bool deleteTemp = false;
            deleteTemp = _deduccionService.deleteAll();
            deleteTemp = _deduccionesRepository.deleteAll();
            return deleteTemp;
        }

        public DeduccionesModel get(string Id)
        {
            var query = _deduccionesRepository.findOne(Id);
            return query.MapingEntitiesToModel();
        }

        public IEnumerable<DeduccionesModel> getAll()
        {
            var query = _deduccionesRepository.findAll();
            return query.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Returns one header model with its DeduccionModel list filled in. Example: if the header
        /// found for (R, U, P) has IdGuidDeducciones G, its lines are looked up with (G, U, P).
        /// </summary>
        public DeduccionesModel getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            var queryDeducciones = _deduccionesRepository.findByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            var queryDeduccionesModel = queryDeducciones.MapingEntitiesToModel();
            // When the lookup does not produce a header model, the detail query is skipped and
            // null is returned.
            if (queryDeduccionesModel != null)
            {
                var entreIdGuidDeducciones = queryDeduccionesModel.IdGuidDeducciones;
                var queryDeduccionesModelDetalle = _deduccionService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(entreIdGuidDeducciones, UUID, TipoProcedencia);
                // If the detail lookup returns null, DeduccionModel keeps the value the mapper
                // gave it.
                if (queryDeduccionesModelDetalle != null)
                {
                    // ToList evaluates the detail sequence once, so the model holds a concrete
                    // list.
                    queryDeduccionesModel.DeduccionModel = queryDeduccionesModelDetalle.ToList();
                }
            }
            return queryDeduccionesModel;
        }

        public IEnumerable<DeduccionesModel> getAllProcedenciaCFDI(string procedencia)
        {
            var query = _deduccionesRepository.findAllProcedencia(procedencia);
            return query.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<DeduccionesModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var query = _deduccionesRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return query.MapingIEnumerableEntitiesToModel();
        }
    }
}
