/*
 * Thin service over the transferred-tax repository. Each CRUD member forwards to a single
 * repository call, and members that return a model map entities to ImpuestosTrasladadosModel.
 * Unlike ImpuestoService.add, inserts here have no policy and no catch, so repository exceptions
 * reach the caller. One helper filters a sequence the caller already holds, in memory, instead of
 * querying.
 */
using AccesoDatos.Repositorios;
using Common.Contratos;
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Mappers.CFDIApi;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio
{
    public class ImpuestoTrasladadoService : IImpuestoTrasladadoService
    {
        IImpuestoTrasladadoRepository _impuestoTrasladadoRepository;

        /// <summary>
        /// A null repository argument is replaced with one built from the connection and
        /// configuration, which lets tests pass their own.
        /// </summary>
        public ImpuestoTrasladadoService(IDbConnection connection, Configuracion configuracion, IImpuestoTrasladadoRepository impuestoTrasladadoRepository = null)
        {
            _impuestoTrasladadoRepository = impuestoTrasladadoRepository ?? new ImpuestoTrasladadoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(ImpuestosTrasladadosModel value)
        {

            var _ImpuestoTrasladado = value.MapingModelToEntities();

            return _impuestoTrasladadoRepository.update(_ImpuestoTrasladado);
        }

        public int add(Common.src.Entidades.ImpuestosTrasladados value)
        {

            var id = 0;

            // No exception handling here: a failed insert propagates instead of returning 0.
            id = _impuestoTrasladadoRepository.add(value);


            return id;
        }

        public async Task<int> addAsync(Common.src.Entidades.ImpuestosTrasladados value)
        {

            int id = 0;

            // The awaited repository exception, if any, propagates to the caller unchanged.
            id = await _impuestoTrasladadoRepository.addAsync(value);


            return id;
        }

        public bool delete(string Value)
        {
            return _impuestoTrasladadoRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _impuestoTrasladadoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            return _impuestoTrasladadoRepository.deleteWhereProcedencia(procedencia);
        }
        public bool deleteAll()
        {
            return _impuestoTrasladadoRepository.deleteAll();
        }

        public ImpuestosTrasladadosModel get(string Id)
        {
            var cfdi = _impuestoTrasladadoRepository.findOne(Id);
            return ImpuestoTrasladadoExtension.MapingEntitiesToModel(cfdi);
        }

        public IEnumerable<ImpuestosTrasladadosModel> getAll()
        {
            var impuestosTrasladados = _impuestoTrasladadoRepository.findAll();
            return ImpuestoTrasladadoExtension.MapingIEnumerableEntitiesToModel(impuestosTrasladados);
        }

        /// <summary>
        /// When called from ImpuestoService.getListByUUIDAndProcedenciaCFDI, UUIDRelacion is the
        /// parent tax's IdGuidImpuesto.
        /// </summary>
        public IEnumerable<ImpuestosTrasladadosModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {

            var impuestosTrasladados = _impuestoTrasladadoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia );

            return ImpuestoTrasladadoExtension.MapingIEnumerableEntitiesToModel(impuestosTrasladados);
        }

        /// <summary>
        /// Matching uses string ==, so it is ordinal and case-sensitive. A null
        /// impuestosTrasladados makes Where throw ArgumentNullException at call time.
        /// </summary>
        public IEnumerable<ImpuestosTrasladadosModel> getListWhereUUIDAndTipoProcedencia(IEnumerable<ImpuestosTrasladadosModel> impuestosTrasladados, string uuid, string TipoProcedencia)
        {
            // Where and Select are deferred, so filtering runs each time the result is enumerated
            // and reflects the source at that moment. Each match becomes a new model with only the
            // seven listed properties copied; every other property keeps its default value.
            var _impuestosTrasladados = impuestosTrasladados.Where(trasladadoCFDI => trasladadoCFDI.UUID == uuid &&  trasladadoCFDI.Procedencia == TipoProcedencia).Select(trasladadoCFDI => new ImpuestosTrasladadosModel
            {
                Base = trasladadoCFDI.Base,
                Importe = trasladadoCFDI.Importe,
                Impuesto = trasladadoCFDI.Impuesto,
                TasaCouta = trasladadoCFDI.TasaCouta,
                TipoFactor = trasladadoCFDI.TipoFactor,
                Procedencia = trasladadoCFDI.Procedencia,
                UUID = trasladadoCFDI.UUID
            });

            return _impuestosTrasladados;
        }
    }
}
