/*
 * Serves the payment transfer tax rows (PagoTrasladosDR) by forwarding each call to one repository
 * and mapping between entity and model types. add and addAsync take the entity type directly and
 * return the repository's id, or 0 for null input. update takes a model, rejects null with
 * ArgumentNullException, and maps the model to an entity before saving. Deletes can target one
 * key, a uuid with a procedencia, a procedencia alone, or every row; reads map the entities back
 * to models.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Utilerias;
using Negocio.src.Exceptions;
using Negocio.src.Mapping.CFDIApi.Pagos;
using System;
using System.Collections.Generic;
using Common.src.Model.Pago;
using System.Data;
using Common.src.Entidades.Pago;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;

namespace Negocio.src.Servicio.CFDI.PagoService
{
    public class PagoTrasladosDRService : IPagoTrasladosDRService
	{
		/// <summary>
		/// This is the one repository every method calls; the constructor sets it once.
		/// </summary>
		private IPagoTrasladosDRRepository _pagoImpuestoRetenidoRepository;

        public PagoTrasladosDRService(IDbConnection connection, Configuracion configuracion, IPagoTrasladosDRRepository pagoImpuestoRetenidoRepository = null)
        {
            _pagoImpuestoRetenidoRepository = pagoImpuestoRetenidoRepository ?? new PagoTrasladosDRRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion);
		}
		public bool update(PagoTrasladosDRModel value)
		{
			if(value is null)
				throw new ArgumentNullException(nameof(value));

			// Mapping runs only after the null check, so MapingModelToEntities never receives a
			// null model.
			PagoTrasladosDR comprobanteObj = value.MapingModelToEntities();
			return _pagoImpuestoRetenidoRepository.update(comprobanteObj);
		}
		public int add(PagoTrasladosDR value)
		{
			int id = 0;
			if (value is not null)
			{
				id = _pagoImpuestoRetenidoRepository.add(value);
			}

			return id;
		}
        public async Task<int> addAsync(PagoTrasladosDR value)
        {
            int id = 0;
            if (value is not null)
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
		/// This overload narrows the delete to rows matching both uuid and procedencia, through a
		/// separate repository method.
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

		public PagoTrasladosDRModel get(string Id)
		{
			var pago = _pagoImpuestoRetenidoRepository.findOne(Id);
			return pago.MapingEntitiesToModel();
		}
		public IEnumerable<PagoTrasladosDRModel> getAll()
		{
			var pagos =  _pagoImpuestoRetenidoRepository.findAll();
			return pagos.MapingIEnumerableEntitiesToModel();
		}

		/// <summary>
		/// The three filters go to the repository unchanged and unchecked; the matching entities
		/// come back mapped to models.
		/// </summary>
		public IEnumerable<PagoTrasladosDRModel> getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia)
		{
			var pagos =  _pagoImpuestoRetenidoRepository.findAnyByUUIRelacionAndUUIDAndProcedencia(UUIDRelacion, UUID, TipoProcedencia);
			return pagos.MapingIEnumerableEntitiesToModel();
		}
	}
}
