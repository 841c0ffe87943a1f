/*
 * Manages payment records along with their related documents and taxes. Simple add, update, get
 * and single-row delete calls pass straight to the payment repository. Bulk deletes first clear
 * the related-document service and the tax service, then the payments. The UUID lookup fills each
 * payment model with documents and taxes queried by that payment's IdGuidPago. Any dependency that
 * is not supplied is built from the same validated connection and configuration.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Repositorios.Pagos;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Entidades.Pago_;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Negocio.src.Contratos;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.src.Servicio.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.Servicio.PagoService
{
    public class PagoService : IPagoService
    {
        private IPagoRepository _pagoRepository;

        private IDocumentoRelacionadoService _pagoDocumentoRelacionadoService;

        private IPagoImpuestoService _pagoImpuestoService;

        /// <summary>
        /// Each missing dependency gets its own validarConexion call on the same connection. The
        /// child services receive nulls for their own optional dependencies, so they build those
        /// themselves.
        /// </summary>
        public PagoService(IDbConnection connection, Configuracion configuracion, IPagoRepository pagoRepository = null, IDocumentoRelacionadoService pagoDocumentoRelacionadoService = null, IPagoImpuestoService pagoImpuestoService = null)
        {
            _pagoRepository = pagoRepository ?? new PagoRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _pagoDocumentoRelacionadoService = pagoDocumentoRelacionadoService ?? new DocumentoRelacionadoService(ConexionDbUtils.validarConexion(connection), configuracion, null, null, null);
            _pagoImpuestoService = pagoImpuestoService ?? new PagoImpuestoService(ConexionDbUtils.validarConexion(connection), configuracion, null, null, null);
        }

        public bool update(PagoModel value)
        {
            // A null model throws here, so the mapper and repository are never reached with null.
            if (value == null) throw new ArgumentNullException("value");

            var _Pago = value.MapingModelToEntities();
            return _pagoRepository.update(_Pago);
        }

        public int add(Pago value)
        {
            // A null payment returns 0 and skips the repository; otherwise the repository's id is
            // returned.
            int id = 0;
            if (value != null)
            {
               id = _pagoRepository.add(value);
            }
            return id;
        }

        public async Task<int> addAsync(Pago value)
        {
            int id = 0;
            if (value != null)
            {
                id = await _pagoRepository.addAsync(value);
            }
            return id;
        }

        public bool delete(string Value)
        {
            return _pagoRepository.delete(Value);
        }

        public bool delete(string uuid, string procedencia)
        {
            return _pagoRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool deleteByProcedencia(string procedencia)
        {
            // Deletes run in this order: related documents, taxes, then payments. Each result
            // overwrites data, so the returned value is only the payment repository's result; a
            // false from the first two calls is not reported.
            bool data = false;
            data = _pagoDocumentoRelacionadoService.deleteByProcedencia(procedencia);
            data = _pagoImpuestoService.deleteByProcedencia(procedencia);
            data = _pagoRepository.deleteWhereProcedencia(procedencia);
            return data;
        }

        public bool deleteAll()
        {
            bool data = false;
            // Same order and the same overwriting as deleteByProcedencia, so only the payment
            // repository's deleteAll result is returned.
            data = _pagoDocumentoRelacionadoService.deleteAll();
            data = _pagoImpuestoService.deleteAll();
            data = _pagoRepository.deleteAll();
            return data;
        }

        public PagoModel get(string Id)
        {
            var _Pago = _pagoRepository.findOne(Id);
            return _Pago.MapingEntitiesToModel();
        }

        public IEnumerable<PagoModel> getAll()
        {
            var _PagoList = _pagoRepository.findAll();
            return _PagoList.MapingIEnumerableEntitiesToModel();
        }

        public IEnumerable<PagoModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
        {
            // Starting from an empty list means the caller gets an empty list, not null, when the
            // repository finds nothing or the mapping yields null.
            List<PagoModel> _PagoList = new List<PagoModel>();
            var _Pago = _pagoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
            var _PagoModel = _Pago.MapingIEnumerableEntitiesToModel();

            if (_PagoModel != null)
            {
                foreach (PagoModel _PagoModelNew in _PagoModel)
                {
                    // The payment's IdGuidPago is passed as the UUIDRelacion argument of both
                    // child queries, which ties the documents and taxes to this payment. UUID and
                    // TipoProcedencia are passed on unchanged.
                    var _idGuidPago = _PagoModelNew.IdGuidPago;
                    var _PagoDocumentoRelacionadoList = _pagoDocumentoRelacionadoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(_idGuidPago, UUID, TipoProcedencia);
                    // When the document service returns null, the model's existing
                    // DocumentoRelacionados value is left as it was. The same applies to Impuestos
                    // below.
                    if (_PagoDocumentoRelacionadoList != null)
                    {
                        _PagoModelNew.DocumentoRelacionados = _PagoDocumentoRelacionadoList.ToList();
                    }

                    var _PagoImpuestoList = _pagoImpuestoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(_idGuidPago, UUID, TipoProcedencia);
                    if (_PagoImpuestoList != null)
                    {
                        _PagoModelNew.Impuestos = _PagoImpuestoList.ToList();
                    }

                    // Each model is added after its children are attached, so the output keeps the
                    // repository's order.
                    _PagoList.Add(_PagoModelNew);
                }
            }
            return _PagoList;
        }

        public List<PagoModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<PagoModel> pagoModel, string uuid, string idPagos, string TipoProcedencia)
        {
            List<PagoModel> data = null;
            // An in-memory filter on three exact string matches. It compares IdGuidPagos, a
            // different property from the IdGuidPago used in the lookup above. A null pagoModel
            // makes Where throw ArgumentNullException.
            data = pagoModel
                .Where(pago => pago.UUID == uuid && pago.IdGuidPagos == idPagos && pago.Procedencia == TipoProcedencia)
                .ToList();
            return data;
        }

        public IEnumerable<PagoModel> getAllProcedenciaCFDI(string procedencia)
        {
            // Payments are read by procedencia alone, and no document or tax queries are made for
            // them here.
            var _PagoList = _pagoRepository.findAllProcedencia(procedencia);
            return _PagoList.MapingIEnumerableEntitiesToModel();
        }
    }
}
