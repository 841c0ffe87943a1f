/*
 * Reads and writes transferred-tax payment records through a single repository. Models are mapped
 * to entities on update, and entities to models on every read. The add methods return 0 for null
 * input without calling the repository, while update throws on null. The filtering method works in
 * memory on a collection the caller supplies.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Repositorios.Pagos;
using Common.Contratos;
using Common.Loggin;
using Common.src.Contractos.CRUD;
using Common.src.Entidades;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Model.Retencion;
using Common.src.Polly;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio.PagoService
{
    public class PagoImpuestoTrasladadoService : IPagoImpuestoTrasladadoService
    {
        //INJECTION
        private IPagoImpuestoTrasladadoRepository _pagoImpuestoTrasladadoRepository;

        /// <summary>
        /// When no repository is injected, one is built with the given configuration over the
        /// connection returned by ConexionDbUtils.validarConexion.
        /// </summary>
        public PagoImpuestoTrasladadoService(IDbConnection connection, Configuracion configuracion,
            IPagoImpuestoTrasladadoRepository pagoImpuestoTrasladadoRepository = null)
        {
            this. _pagoImpuestoTrasladadoRepository = pagoImpuestoTrasladadoRepository ?? new PagoImpuestoTrasladadoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(PagoImpuestoTrasladadoModel value)
        {
            // Null is rejected with ArgumentNullException before mapping, unlike add, which
            // returns 0 without an exception.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            var pagoImpuestoTrasladadoEntity = value.MapingModelToEntities();
            return _pagoImpuestoTrasladadoRepository.update(pagoImpuestoTrasladadoEntity);
        }

        public int add(PagoImpuestoTrasladado value)
        {
            int id = 0;
            // A null value leaves id at 0, so the caller gets the same result as a failed insert
            // and the repository is not called.
            if (value != null)
            {
                id = _pagoImpuestoTrasladadoRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(PagoImpuestoTrasladado value)
        {
            int id = 0;
            // Uses the same null guard as add; otherwise the awaited repository result is returned
            // unchanged.
            if (value != null)
            {
                id = await _pagoImpuestoTrasladadoRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string Value)
        {
            return _pagoImpuestoTrasladadoRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _pagoImpuestoTrasladadoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Deletes only this repository's rows for the procedencia; no other service's data is
            // touched here.
            return _pagoImpuestoTrasladadoRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return _pagoImpuestoTrasladadoRepository.deleteAll();
        }

        public PagoImpuestoTrasladadoModel get(string Id)
        {
            var pagoImpuestoTrasladadoEntitity = _pagoImpuestoTrasladadoRepository.findOne(Id);
            return pagoImpuestoTrasladadoEntitity.MapingEntitiesToModel();
        }

        public IEnumerable<PagoImpuestoTrasladadoModel> getAll()
        {
            var pagoImpuestoTrasladadoEntity = _pagoImpuestoTrasladadoRepository.findAll();
            return pagoImpuestoTrasladadoEntity.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<PagoImpuestoTrasladadoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {

            // Runs a repository query that combines relation UUID, UUID and procedencia, and maps
            // each returned entity to a model.
            var pagoImpuestoTrasladadoEntity = _pagoImpuestoTrasladadoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return pagoImpuestoTrasladadoEntity.MapingIEnumerableEntitiesToModel();
        }


        public List<PagoImpuestoTrasladadoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(
            IEnumerable<PagoImpuestoTrasladadoModel> pagoModel,
            string uuid, string idPagos, string TipoProcedencia)
        {
            List<PagoImpuestoTrasladadoModel> pagoModelList = null;
            // Matches only on UUID and Procedencia, with case-sensitive equality. The idPagos
            // argument takes no part in the filter, so records with the same UUID and procedencia
            // but different payments all come back. A null pagoModel makes Where throw
            // ArgumentNullException, and no match gives an empty list.
            pagoModelList = pagoModel.Where(
                pago => pago.UUID == uuid &&
                pago.Procedencia == TipoProcedencia
            ).ToList();
            return pagoModelList;
        }
    }
}
