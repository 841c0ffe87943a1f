/*
 * Provides CRUD and lookup access to withheld-tax records by forwarding every call to an
 * IImpuestoRetenidoRepository, mapping ImpuestosRetenidosModel objects to ImpuestosRetenidos
 * entities for update and entities back to models for reads. Inserts take the entity directly and
 * return the repository's id. No method catches exceptions, so repository errors reach the caller.
 */
using Common.Contratos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.Servicio
{
    public class ImpuestoRetenidoService : IImpuestoRetenidoService
    {
        private IImpuestoRetenidoRepository _impuestoRetenidoRepository;
        #region Constructores
        /// <summary>
        /// The injected repository is used when it is not null; otherwise an
        /// ImpuestoRetenidoRepository is created over the connection passed through validarConexion
        /// and the configuration.
        /// </summary>
        public ImpuestoRetenidoService(IDbConnection connection, Configuracion configuracion, IImpuestoRetenidoRepository? impuestoRetenidoRepository = null)
        {
            _impuestoRetenidoRepository = impuestoRetenidoRepository ?? new AccesoDatos.Repositorios.ImpuestoRetenidoRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
        }
        #endregion

        #region Metodos CRUD
        public bool update(ImpuestosRetenidosModel value)
        {
            ImpuestosRetenidos impuestosRetenidos = value.MapingModelToEntities();
            return _impuestoRetenidoRepository.update(impuestosRetenidos);
        }
        public int add(ImpuestosRetenidos value)
        {
            int id = 0;

            id = _impuestoRetenidoRepository.add(value);

            return id;
        }

        /// <summary>
        /// Awaits the repository's insert and returns its id; a failure propagates as an exception
        /// from the awaited task.
        /// </summary>
        public async Task<int> addAsync(ImpuestosRetenidos value)
        {
            int id = 0;


            id = await _impuestoRetenidoRepository.addAsync(value);


            return id;

        }


        public bool delete(string Value)
        {
            return _impuestoRetenidoRepository.delete(Value);
        }

        /// <summary>
        /// Removes rows matching both UUID and procedencia, while deleteByProcedencia matches
        /// procedencia alone and deleteAll applies no filter.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _impuestoRetenidoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _impuestoRetenidoRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return _impuestoRetenidoRepository.deleteAll();
        }

        public ImpuestosRetenidosModel get(string Id)
        {
            ImpuestosRetenidos impuestosRetenidos = _impuestoRetenidoRepository.findOne(Id);
            return impuestosRetenidos.MapingEntitiesToModel();
        }

        public IEnumerable<ImpuestosRetenidosModel> getAll()
        {
            var impuestosRetenidos = _impuestoRetenidoRepository.findAll();
            return impuestosRetenidos.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// All three filters are applied by the repository, and the returned entities are mapped to
        /// models.
        /// </summary>
        public IEnumerable<ImpuestosRetenidosModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion , string UUID, string TipoProcedencia)
        {

            var impuestosRetenidos = _impuestoRetenidoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return impuestosRetenidos.MapingIEnumerableEntitiesToModel();
        }
        #endregion
    }
}
