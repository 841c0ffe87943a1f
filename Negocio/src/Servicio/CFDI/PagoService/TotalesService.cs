/*
 * Serves the payment totals table (Totales) by forwarding inserts, deletes, reads and updates to
 * one repository and mapping between entities and TotalesModel. Inserts take the entity and return
 * the repository's id, or 0 for a null value; update takes a model and throws on null. Besides
 * repository queries by key, by procedencia, and by relation UUID, UUID and procedencia, one
 * method filters an already loaded sequence in memory without touching the repository.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Model.Pago;
using Common.src.Entidades.Pago;
using System.Data;
using Negocio.src.Contratos.Pagos;
using Common.src.Model.Configuraciones;
using Negocio.src.Mapping.CFDIApi.Pagos;
using Negocio.src.Contratos;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.CFDI.PagoService
{
    /// <summary>
    /// Servicio para la lógica de negocio de la tabla totales
    /// </summary>
    public class TotalesService : ITotalesService
    {
		/// <summary>
		/// The constructor sets this once, and every method except the in-memory filter uses it.
		/// </summary>
		private ITotalesRepository _totalesRepository;

        public TotalesService(IDbConnection connection, Configuracion configuracion, ITotalesRepository totalesRepository = null)
        {
            _totalesRepository = totalesRepository ?? new TotalesRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
		}

		public int add(Totales value)
		{
			int id = 0;
			if (value is not null)
			{
				id = _totalesRepository.add(value);
			}
			return id;
		}

        public async Task<int> addAsync(Totales value)
        {
            int id = 0;
            if (value is not null)
            {
                id = await _totalesRepository.addAsync(value);
            }
            return id;
        }


        /// <summary>
        /// Deletes only rows matching both uuid and procedencia; the one-argument overload below
        /// deletes by a single value.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return _totalesRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        public bool delete(string value)
        {
            return _totalesRepository.delete(value);
        }

        public bool deleteAll()
        {
            bool isDeleteAll = false;
            isDeleteAll = _totalesRepository.deleteAll();
            return isDeleteAll;
        }

        public bool deleteByProcedencia(string procedencia)
        {
            bool isDelete = false;
            isDelete = _totalesRepository.deleteWhereProcedencia(procedencia);
            return isDelete;
        }

        public TotalesModel get(string Id)
		{
			var comprobante = _totalesRepository.findOne(Id);
			return comprobante.MapingEntitiesToModel();
		}

		public IEnumerable<TotalesModel> getAll()
		{
			var comprobantes = _totalesRepository.findAll();
			return comprobantes.MapingIEnumerableEntitiesToModel();
		}
        public IEnumerable<TotalesModel> getAllProcedenciaCFDI(string procedencia)
        {
            var comprobatnes = _totalesRepository.findAllProcedencia(procedencia);
            return comprobatnes.MapingIEnumerableEntitiesToModel();
        }
        

		public IEnumerable<TotalesModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
		{
			// This empty list is replaced by the mapped results, copied with ToList, so the caller
			// gets a materialized list.
			var comprobante = new List<TotalesModel>();

			var resultEntities 			= _totalesRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
			var iEnumerableComprobantesModel 	= resultEntities.MapingIEnumerableEntitiesToModel();
			comprobante 				= iEnumerableComprobantesModel.ToList();

			return comprobante;
		}

        /// <summary>
        /// Filters the given rows in memory; all three conditions must hold, and string == compares
        /// ordinally and case-sensitively. For example, with idPagos "P1", a row whose IdGuidPagos
        /// is "p1" is dropped. A null argument matches only rows whose field is also null. A null
        /// pagoModel makes Where throw ArgumentNullException.
        /// </summary>
        public List<TotalesModel> getListWhereUUIDAndIdConceptoAndTipoProcedencia(IEnumerable<TotalesModel> pagoModel, string uuid, string idPagos, string TipoProcedencia)
        {
            var pagos = new List<TotalesModel>();
            pagos = pagoModel.Where(pago => pago.UUID == uuid && pago.IdGuidPagos == idPagos && pago.Procedencia == TipoProcedencia).ToList();
            return pagos;
        }

        public bool update(TotalesModel value)
        {
            // Null is rejected before mapping, so the repository never receives a null entity.
            if (value is null)
                throw new ArgumentNullException(nameof(value));

            Totales comprobanteObj = value.MapingModelToEntities();
            return _totalesRepository.update(comprobanteObj);
        }


    }
}
