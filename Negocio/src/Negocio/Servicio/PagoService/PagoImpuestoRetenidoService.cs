/*
 * Wraps the repository for withheld taxes on payments. A repository passed to the constructor is
 * used as is; otherwise one is built from the validated connection and configuration. Writes,
 * deletes and lookups go straight to that repository. Models are mapped to entities for update,
 * and entities are mapped back to models on reads. The last method makes no repository call and
 * only filters a sequence the caller already holds.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Repositorios.Pagos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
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
    public class PagoImpuestoRetenidoService : IPagoImpuestoRetenidoService
    {
        private IPagoImpuestoRetenidoRepository _pagoImpuestoRetenidoRepository;

        public PagoImpuestoRetenidoService(IDbConnection connection, Configuracion configuracion, IPagoImpuestoRetenidoRepository pagoImpuestoRetenidoRepository = null)
        {
            _pagoImpuestoRetenidoRepository = pagoImpuestoRetenidoRepository ?? new PagoImpuestoRetenidoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(PagoImpuestoRetenidoModel value)
        {
            // A null model throws here, before mapping, so neither the mapper nor the repository
            // ever gets null.
            if (value == null) throw new ArgumentNullException("value");

            var _Pago = value.MapingModelToEntities();
            return _pagoImpuestoRetenidoRepository.update(_Pago);
        }

        public int add(PagoImpuestoRetenido value)
        {
            // A null value returns 0 without calling the repository; otherwise the result is
            // whatever id the repository's add returns.
            int id = 0;
            if (value != null)
            {
                id = _pagoImpuestoRetenidoRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(PagoImpuestoRetenido value)
        {
            // Same rule as add: the repository is awaited only when there is a value, and a null
            // value completes with 0.
            int id = 0;
            if (value != null)
            {
                id = await _pagoImpuestoRetenidoRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string Value)
        {
            return _pagoImpuestoRetenidoRepository.delete(Value);
        }

        /// <summary>
        /// Unlike the single-key delete above, this removes rows matching both the UUID and the
        /// procedencia.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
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

        public PagoImpuestoRetenidoModel get(string Id)
        {
            var _PagoImpuestoRetenido = _pagoImpuestoRetenidoRepository.findOne(Id);
            return _PagoImpuestoRetenido.MapingEntitiesToModel();
        }

        public IEnumerable<PagoImpuestoRetenidoModel> getAll()
        {
            var _PagoImpuestoRetenidoList = _pagoImpuestoRetenidoRepository.findAll();
            return _PagoImpuestoRetenidoList.MapingIEnumerableEntitiesToModel();
        }


        public IEnumerable<PagoImpuestoRetenidoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // The three filters are passed to the repository unchanged, and the matching entities
            // are mapped to models as a whole sequence.
            var _PagoImpuestoRetenidoList = _pagoImpuestoRetenidoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            return _PagoImpuestoRetenidoList.MapingIEnumerableEntitiesToModel();
        }

        public List<PagoImpuestoRetenidoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PagoImpuestoRetenidoModel> pagoModel, string uuid, string idPagos, string TipoProcedencia)
        {
            List<PagoImpuestoRetenidoModel> data = null;
            // The filter runs in memory with exact, case-sensitive string equality, so a null uuid
            // matches only rows whose UUID is null. A null pagoModel makes LINQ's Where throw
            // ArgumentNullException, and an empty sequence yields an empty list.
            data = pagoModel
                .Where(pago => pago.UUID == uuid && pago.Procedencia == TipoProcedencia)
                .ToList();
            return data;
        }

    }
}
