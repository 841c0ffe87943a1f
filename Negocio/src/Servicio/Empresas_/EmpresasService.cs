/*
 * Company service that maps between EmpresaModel and the Empresas entity through EmpresaMap and
 * passes storage to an EmpresasRepository keyed by RFC. add inserts a company whose RFC is new;
 * for an existing RFC it relabels the credential and runs update instead. getAllWhereAsync loads
 * rows, filters them in memory and keeps the filtered sequence in _empresas before paging it.
 * count reads that sequence, so it returns 0 until a search has run and otherwise reflects the
 * last search rather than its own argument.
 */
using AccesoDatos.src.Repositorios;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Count;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Contratos.Empresas;
using Negocio.src.Helpers;
using Negocio.src.Mapping.EmpresasMap;
using Negocio.src.Servicio.Certificados;
using src.Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.Empresas_
{
	public class EmpresasService : IEmpresasService, IMasterService<EmpresaModel>, IGetAllAsyn<EmpresaModel>, IGetAllWhereAsync<EmpresaModel>, ICount<ParametrosBusquedaSQL>
	{
		private EmpresasRepository _empresasResitory;
		/// <summary>
		/// Filtered result of the last getAllWhereAsync call, before paging; each search replaces
		/// it and count reads it.
		/// </summary>
		private IEnumerable<Empresas> _empresas;

		private IEmpresaDalrozoService _empresaDalrozoService;

		private IFirmaService _firmaService;

		public EmpresasService(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion, IEmpresaDalrozoService empresaDalrozoService = null, IFirmaService firmaService = null)
		{
			this._empresasResitory = new EmpresasRepository(connection, configuracion);
			// The firmaService constructor argument is ignored here; a new FirmaService is always
			// built. The injected empresaDalrozoService is used when it is given.
			this._firmaService = new FirmaService(connection, configuracion, null, null, null, null);
			this._empresaDalrozoService = empresaDalrozoService ?? new EmpresaDalrozoService(connection, configuracion, null, null);
		}

		public int add(EmpresaModel value)
		{
			// Stays 0 on the update path; only a new insert returns the repository's add result.
			int result = 0;
			string rfc = "";
			if (this._empresasResitory.findOne(value.RFC) == null)
			{
				rfc = value.RFC;
				// On insert every type other than CIEC, including CIEC_FIEL, is labelled "FIEL".
				if (value.TipoCredencial == Common.src.Enum.TipoCredencial.CIEC)
				{
					value.Credencial = "CIEC";
				}
				else
				{
					value.Credencial = "FIEL";
				}
				Empresas empresaEntityAdd = EmpresaMap.MapingModelToEntity(value);
				result = this._empresasResitory.add(empresaEntityAdd);
			}
			else
			{
				rfc = value.RFC;
				// An existing RFC that has both a firma record and an _empresaDalrozoService
				// record becomes CIEC_FIEL, whatever type the caller sent.
				if (this._firmaService.get(rfc) != null && this._empresaDalrozoService.get(rfc) != null)
				{
					value.TipoCredencial = Common.src.Enum.TipoCredencial.CIEC_FIEL;
				}
				// For example, an existing RFC sent as FIEL with no firma record keeps FIEL and
				// gets Credencial "FIEL"; a type outside these three keeps its current Credencial.
				if (value.TipoCredencial == Common.src.Enum.TipoCredencial.CIEC)
				{
					value.Credencial = "CIEC";
				}
				else if (value.TipoCredencial == Common.src.Enum.TipoCredencial.FIEL)
				{
					value.Credencial = "FIEL";
				}
				else if (value.TipoCredencial == Common.src.Enum.TipoCredencial.CIEC_FIEL)
				{
					value.Credencial = "CIEC - FIEL";
				}
				bool isSuccess = update(value);
				if (!isSuccess)
				{
					// A failed update is thrown, not returned, so add either returns the insert
					// result or throws.
					throw new Exception("Error en actualizar la empresa.");
				}
			}
			return result;
		}

		public int count(ParametrosBusquedaSQL Value)
		{
			int result = 0;
			if (this._empresas != null)
			{
				// The parameter is ignored; the count is the size of the last filtered search,
				// before Skip and Take.
				result = Enumerable.Count(this._empresas);
			}
			return result;
		}

		public bool delete(string Value)
		{
			return this._empresasResitory.delete(Value);
		}

		public bool deleteAll()
		{
			return this._empresasResitory.deleteAll();
		}

		public EmpresaModel get(string rfc)
		{
			Empresas empresaEntity = this._empresasResitory.findOne(rfc);
			EmpresaModel _Empresas = EmpresaMap.MapingEntitiesToModel(empresaEntity);
			return _Empresas;
		}

		public IEnumerable<EmpresaModel> getAll()
		{
			IEnumerable<Empresas> listaEmpresas = this._empresasResitory.findAll();
			IEnumerable<EmpresaModel> _Empresas = EmpresaMap.MapingIEnumerableEntitiesToModel(listaEmpresas);
			return _Empresas;
		}

		public async Task<IEnumerable<EmpresaModel>> getAllAsync()
		{
			IEnumerable<Empresas> listaEmpresas = await this._empresasResitory.findAllAsync();
			IEnumerable<EmpresaModel> empresas = EmpresaMap.MapingIEnumerableEntitiesToModel(listaEmpresas);
			return empresas;
		}

		public async Task<IEnumerable<EmpresaModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null)
		{
			string sqlWhere = "";
			IEnumerable<Empresas> empresas = null;
			// SQL text is built only when orderBy is given and IsOrderBy is set; otherwise the
			// repository gets an empty string. The 0, 0 range leaves paging to the in-memory Skip
			// and Take below.
			if (orderBy != null && ParametrosBusquedaSQL.IsOrderBy)
			{
				sqlWhere = SqlCondicionesUtils.convertParametrosBusquedaSQToSqlWhere(ParametrosBusquedaSQL, orderBy, 0, 0);
			}
			this._empresas = await this._empresasResitory.findWHereAsync(sqlWhere);
			if (this._empresas != null)
			{
				// Search modes in priority order: BusquedaAvanzada matches RFC or RazonSocial,
				// ignoring case. IsAutomatico matches Empresa on either field, and a null Empresa
				// becomes "", which every row contains. Otherwise RFC and RazonSocial must both
				// contain their catalogue values.
				if (ParametrosBusquedaSQL.BusquedaAvanzada != null && ParametrosBusquedaSQL.BusquedaAvanzada.Count() > 0)
				{
					this._empresas = from x in this._empresas
									 where (x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()) || x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.BusquedaAvanzada.ToUpper()))
									 select x;
				}
				else if (ParametrosBusquedaSQL.IsAutomatico)
				{
					this._empresas = from x in this._empresas
									 where (x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.Empresa?.ToUpper() ?? "") || x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.Empresa?.ToUpper() ?? ""))
									 select x;
				}
				else
				{
					this._empresas = from x in this._empresas
									 where (x.RFC.ToUpper().Contains(ParametrosBusquedaSQL.RFCCatalogo?.ToUpper() ?? "") && x.RazonSocial.ToUpper().Contains(ParametrosBusquedaSQL.RazonSocialCatalogo?.ToUpper() ?? ""))
									 select x;
				}
				empresas = this._empresas;
				// hasta is a row count, not an end index: desde 20 and hasta 100 yield the 21st
				// through 120th matches. ToArray runs the deferred filter once for this page.
				empresas = empresas.Skip(desde).Take(hasta).ToArray();
			}
			// If the repository returned null, empresas is still null here.
			return EmpresaMap.MapingIEnumerableEntitiesToModel(empresas);
		}

		public bool update(EmpresaModel value)
		{
			// A null model is rejected before mapping, with an empty message.
			if (value == null)
			{
				throw new Exception("");
			}
			Empresas empresaEntity = EmpresaMap.MapingModelToEntity(value);
			return this._empresasResitory.update(empresaEntity);
		}
	}
}
