/*
 * Manages Pagos records together with two kinds of dependent records, reached through IPagoService
 * and ITotalesService. Reads map repository entities to PagosModel.
 * getListByUUIDAndProcedenciaCFDI then fills in the detail list, using the record's IdGuidPagos as
 * the relation key. Deleting by procedencia, or deleting everything, removes the dependent records
 * before the Pagos rows. Three methods join stored Pagos to caller-supplied comprobante models by
 * UUID. They match either on the comprobante's own UUID or on the UUIDComprobante of its first
 * related document.
 */
using Common.src.Entidades.Pago_;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Contratos;
using AccesoDatos.Repositorios.Pagos;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;
using AutoMapper;
using Common.src.Model;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;

namespace Negocio.Servicio.PagoService
{
    public class PagosService : Negocio.src.Contratos.Pagos_.IPagosService
    {
        /// <summary>
        /// Each of the three dependencies can be injected; defaults are built in the constructor
        /// from the same connection and configuration.
        /// </summary>
        private IPagosRepository _pagosRepository;
        private IPagoService _pagoService;
        private ITotalesService _totalesService;

        /// <summary>
        /// Each null argument is replaced independently. With no dependencies injected,
        /// ConexionDbUtils.validarConexion runs once per default, three times in all, on the same
        /// connection.
        /// </summary>
        public PagosService(IDbConnection connection, Configuracion configuracion, IPagosRepository pagosRepository = null, IPagoService pagoSerice = null, ITotalesService totalesService = null)
        {
            _pagosRepository = pagosRepository ?? new PagosRepository(ConexionDbUtils.validarConexion(connection), configuracion);
            _pagoService = pagoSerice ?? new PagoService(ConexionDbUtils.validarConexion(connection), configuracion);
            _totalesService = totalesService ?? new Negocio.src.Servicio.CFDI.PagoService.TotalesService(ConexionDbUtils.validarConexion(connection), configuracion);
        }

        public bool update(PagosModel value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            var pagos = value.MapingModelToEntities();

            return _pagosRepository.update(pagos);

        }

        public int add(Pagos value)
        {
            // A null value is not an error here: the repository is skipped and 0 is returned.
            int id = 0;

            if (value != null)
            {
               id = _pagosRepository.add(value);

            }


            return id;
        }
        public async Task<int> addAsync(Pagos value)
        {
            // Same rule as add: null gives 0 without awaiting anything.
            int id = 0;

            if (value != null)
            {
                id = await _pagosRepository.addAsync(value);

            }


            return id;
        }

        public bool delete(string uuid, string procedencia)
        {
            return _pagosRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string Value)
        {
            return _pagosRepository.delete(Value);
        }

        /// <summary>
        /// Dependent records for the procedencia are removed before the Pagos rows. All three calls
        /// run whatever the earlier ones return, and only the last assignment decides the returned
        /// value.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool val_bool = false;

            val_bool = _pagoService.deleteByProcedencia(procedencia);

            val_bool = _totalesService.deleteByProcedencia(procedencia);

            val_bool = _pagosRepository.deleteWhereProcedencia(procedencia);

            return val_bool;
        }

        /// <summary>
        /// Same order as deleteByProcedencia, applied to every row: details, then totals, then
        /// Pagos.
        /// </summary>
        public bool deleteAll()
        {
            bool val_bool = false;

            val_bool = _pagoService.deleteAll();

            val_bool = _totalesService.deleteAll();

            val_bool = _pagosRepository.deleteAll();

            return val_bool;
        }

        public PagosModel get(string Id)
        {
            var pagos = _pagosRepository.findOne(Id);

            return pagos.MapingEntitiesToModel();
        }

        public IEnumerable<PagosModel> getAll()
        {
            var pagos = _pagosRepository.findAll();

            return pagos.MapingIEnumerableEntitiesToModel();
        }
        public IEnumerable<PagosModel> getAllProcedenciaCFDI(string procedencia)
        {
            var pagos = _pagosRepository.findAllProcedencia(procedencia);

            return pagos.MapingIEnumerableEntitiesToModel();
        }

        public PagosModel getListByUUIDAndProcedenciaCFDI(string uuid, string procedencia)
        {
            var pagos = _pagosRepository.findAnByUUIDAndProcedencia(uuid, procedencia);

            var modelo = pagos.MapingEntitiesToModel();

            // Details are fetched only when a mapped record exists.
            if (modelo != null)
            {
                // IdGuidPagos links this record to its detail rows, which are looked up by it
                // together with the same uuid and procedencia.
                var UUIDRelacion = modelo.IdGuidPagos;

                var pago = _pagoService.getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(UUIDRelacion, uuid, procedencia);

                // A null detail result leaves Pagos as the mapper produced it.
                if (pago != null)
                {
                    modelo.Pagos = pago.ToList();
                }
            }

            return modelo;

        }

        public IEnumerable<PagosModel> getAllWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobanteModel> comprobanteModel, Common.src.Enum.TipoProcedencia tipoProcedencia)
        {
            List<PagosModel> pagosModel = null;
            // The enum is converted to the string form used as the stored procedencia, and every
            // Pagos for it is loaded before matching.
            var listaExistente = getAllProcedenciaCFDI(Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia)).ToList();
            // Inner join on UUID. For example, stored UUIDs A and B and comprobantes with UUIDs A
            // and C give one pair (A, comprobante A); comprobantes with UUID A twice give two
            // pairs, both holding the same stored A object.
            var uuidExistentes = listaExistente.Join(comprobanteModel, pagos => pagos.UUID, comprobanteListaddo => comprobanteListaddo.UUID, (pagos, comprobanteListaddo) => new { pagos, comprobanteListaddo }).Where(c => c.pagos.Procedencia == Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia)).Select(c => new { c.pagos, c.comprobanteListaddo }).ToList();
            if (uuidExistentes != null)
            {
                // Each matched Pagos gets its comprobante in Listado. When one Pagos appears in
                // several pairs, the assignments run in order and the last comprobante stays.
                uuidExistentes.ForEach(i => i.pagos.Listado = i.comprobanteListaddo);
                pagosModel = uuidExistentes.Select(i => i.pagos).ToList();

            }

            return pagosModel;

        }

        public IEnumerable<PagosModel> getAllPagosWhereListUUIDAndTipoProcedencia(IEnumerable<ComprobantePagosModel> comprobanteModel, Common.src.Enum.TipoProcedencia tipoProcedencia)
        {
            List<PagosModel> pagosModel = null;
           
            // Every stored Pagos is loaded and matched against the UUIDComprobante of each
            // comprobante's first related document. A null comprobante yields a null key through
            // the ?. chain.
            var uuidExistentes = getAll().ToList().Join(comprobanteModel, pagos => pagos.UUID, comprobanteListaddo => comprobanteListaddo?.DocumentosRelacionados[0]?.UUIDComprobante, (pagos, comprobanteListaddo) => new { pagos, comprobanteListaddo }).ToList();
            if (uuidExistentes != null)
            {
                uuidExistentes.ForEach(i => i.pagos.Listado = i.pagos.Listado);
                pagosModel = uuidExistentes.Select(i => i.pagos).ToList();

            }

            return pagosModel;

        }
        public IEnumerable<PagosModel> GetAllPagosByUUIDAndTipoProcedencia(IEnumerable<ComprobantePagosModel> comprobanteModels, Common.src.Enum.TipoProcedencia tipoProcedencia)
        {
            IEnumerable<PagosModel> coincidenciaUUID;

            // Null or empty input returns an empty sequence without reading the repository.
            if (comprobanteModels ==null || !comprobanteModels.Any())
            {
                coincidenciaUUID = Enumerable.Empty<PagosModel>();
            }
            else
            {
                var listaExistente = getAll().ToList();
                // The join is deferred and yields the stored Pagos object for every match. For
                // example, stored A and B with two comprobantes whose first related document is B
                // yield B twice and never A.
                coincidenciaUUID = listaExistente.Join
                    (
                        comprobanteModels,
                        pagos => pagos.UUID,
                        comprobante => comprobante?.DocumentosRelacionados?[0]?.UUIDComprobante,
                        (pagos, comprobante) => pagos
                    );
                foreach (var c in coincidenciaUUID)
                {
                    c.Listado = c.Listado;
                }

                // Materialising the result gives the caller a fixed list instead of a query that
                // would re-run the join on each enumeration.
                coincidenciaUUID = coincidenciaUUID.ToList();
            }

            return coincidenciaUUID;

        }
    }
}
