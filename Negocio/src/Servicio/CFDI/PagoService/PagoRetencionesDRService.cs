/*
 * Exposes create, read, update and delete operations for payment withholding records
 * (PagoRetencionesDR) by forwarding each call to a single repository. Reads turn repository
 * entities into PagoRetencionesDRModel objects with the mapping extension methods. Update maps the
 * model back to an entity before writing, while the add methods take the entity type directly.
 * Deletes and queries pass their string keys straight through, so the matching rules for id, UUID
 * and procedencia are decided by the repository.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mapping.CFDIApi.Pagos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.PagoService
{
    public class PagoRetencionesDRService : IPagoRetencionesDRService
    {
        /// <summary>
        /// Assigned once in the constructor and used by every method after that.
        /// </summary>
        private AccesoDatos.src.Contratos.Pagos.IPagoRetencionesDRRepository _pagoImpuestoRetenidoRepository;

        public PagoRetencionesDRService(
                System.Data.IDbConnection connection,
                Configuracion configuracion,
                AccesoDatos.src.Contratos.Pagos.IPagoRetencionesDRRepository pagoImpuestoRetenidoRepository = null)

        {
            // An injected repository takes precedence. Because ?? short-circuits, validarConexion
            // runs only when none is passed, and a concrete repository is then built from the
            // validated connection and the configuration.
            _pagoImpuestoRetenidoRepository = pagoImpuestoRetenidoRepository ?? new AccesoDatos.src.Repositorios.Pagos.PagoRetecionesDRRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        #region Servicios
        public bool update(PagoRetencionesDRModel value)
        {
            // Null is rejected before mapping, so the mapper and repository never receive it.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            var PagoReteciondDR = value.MapingModelToEntities();
            return _pagoImpuestoRetenidoRepository.update(PagoReteciondDR);
        }

        public int add(PagoRetencionesDR value)
        {
            int Id = 0;

            // The parameter is already typed PagoRetencionesDR, so this test is false only for
            // null; a null value returns 0 without calling the repository.
            if (value is PagoRetencionesDR)
            {
                Id = _pagoImpuestoRetenidoRepository.add(value);
            }

            return Id;
        }

        public async Task<int> addAsync(PagoRetencionesDR value)
        {
            int Id = 0;

            // Same null rule as add: null yields 0 and the repository is never awaited.
            if (value is PagoRetencionesDR)
            {
                Id = await _pagoImpuestoRetenidoRepository.addAsync(value);
            }

            return Id;
        }

        public bool delete(string Value)
        {
            return _pagoImpuestoRetenidoRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            // Removes only rows matching both uuid and procedencia, unlike delete(string), which
            // passes a single key.
            return _pagoImpuestoRetenidoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _pagoImpuestoRetenidoRepository.deleteWhereProcedencia(procedencia);
        }

        public bool deleteAll()
        {
            return _pagoImpuestoRetenidoRepository.deleteAll();
        }

        public PagoRetencionesDRModel get(string Id)
        {
            var entity = _pagoImpuestoRetenidoRepository.findOne(Id);
            // The single entity found by key is converted to its model form.
            return entity.MapingEntitiesToModel();
        }

        public IEnumerable<PagoRetencionesDRModel> getAll()
        {
            var entity = _pagoImpuestoRetenidoRepository.findAll();
            return entity.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Filtra Por Uuid Y TipoProcedencia
        /// </summary>
        /// <param name="UUIDRelacion"></param>
        /// <param name="UUID"></param>
        /// <param name="TipoProcedencia"></param>
        /// <returns></returns>
        public IEnumerable<PagoRetencionesDRModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // All three filters are applied by the repository in one query, and the resulting
            // rows, possibly several, are mapped to models.
            var entity = _pagoImpuestoRetenidoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return entity.MapingIEnumerableEntitiesToModel();
        }
        #endregion
    }
}
