/*
 * Runs a CFDI query through a CSReporterImpl and exposes the resulting IConsulta. consultar and
 * consultarAsync validate the input and map it to Parametros and SAT Credenciales. They then
 * choose how the reporter connects from TipoDescargaWS, check connectivity, start the query and
 * store it in _consulta. Every getter reads that stored query, so one of the consultar methods
 * must run first; until then _consulta is null. Each call replaces the stored state, so an
 * instance follows one query at a time.
 */
using Common.src.Utilerias;
using Negocio.src.Models.Builders;
using Negocio.src.Mappers;
using System.Threading.Tasks;
using System.Collections.Generic;
using Common.Enum;
using System;
using SolsaRen;
using SolsaRen.src.Impl.Utils;
using SolsaRen.src.Impl;
using Negocio.src.Mappers.WS_CS;

namespace Negocio.src.Servicio.WS_CS
{
	public class WSConsultarNormalService : IWSConsultarService
	{
		/// <summary>
		/// Kept so getEmpresa can return the SAT user's RFC after the query has started.
		/// </summary>
		private ConsultaParametrosCS _consultaParametrosCS;

		private ICloseableCSReporter _csreporterImpp;

		private IConsulta _consulta;

		public void consultar(ConsultaParametrosCS consultaParametros, string folio = null)
		{
			// Null parameters or null SAT credentials fail before any mapping or connection work.
			_consultaParametrosCS = consultaParametros ?? throw new ArgumentNullException("Los parametros de búsqueda al WS de CS son requeridos.");
			if (_consultaParametrosCS.SATCredenciales == null)
			{
				throw new ArgumentNullException("Credenciales SAT son requeridos");
			}
			Parametros parametros = ConsultaParametrosCSMapToParametros.MappingParametrosNormalWSCSMapToParametros(consultaParametros);
			// Stays default unless the credential-based branch below needs CS credentials.
			Credenciales credencialesCS = default(Credenciales);
			Credenciales credencialesSAT = CredencialesExtension.mapping(consultaParametros.SATCredenciales);
			// LocalServiceSW targets the endpoint described in UriRequest. LocalServiceProxy
			// builds a RequestFactory with null values and port 0. Any other type connects with CS
			// credentials, which are required only in that branch.
			if (consultaParametros.TipoDescargaWS == TipoDescargaWS.LocalServiceSW)
			{
				RequestFactory request = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
				_csreporterImpp = new CSReporterImpl(request, null);
			}
			else if (consultaParametros.TipoDescargaWS == TipoDescargaWS.LocalServiceProxy)
			{
				RequestFactory request2 = new RequestFactory(null, null, null, 0, null);
				_csreporterImpp = new CSReporterImpl(request2, null);
			}
			else
			{
				if (consultaParametros.CSCredenciales == null)
				{
					throw new ArgumentNullException("Credenciales CS son requeridos");
				}
				credencialesCS = CredencialesExtension.mapping(consultaParametros.CSCredenciales);
				_csreporterImpp = new CSReporterImpl(credencialesCS);
			}
			// The connectivity check runs after validation and reporter setup, just before the
			// query is sent.
			VerificarConexion.IsConexionThrowNullConnection();
			// The returned IConsulta is what every getter below reads.
			_consulta = _csreporterImpp.consultar(credencialesSAT, parametros);
		}

		public async Task consultarAsync(ConsultaParametrosCS consultaParametros, string folio = null)
		{
			// Same steps and checks as consultar; only the final query call is awaited.
			_consultaParametrosCS = consultaParametros ?? throw new ArgumentNullException("Los parametros de búsqueda al WS de CS son requeridos.");
			if (_consultaParametrosCS.SATCredenciales == null)
			{
				throw new ArgumentNullException("Credenciales SAT son requeridos");
			}
			Parametros parametros = ConsultaParametrosCSMapToParametros.MappingParametrosNormalWSCSMapToParametros(consultaParametros);
			Credenciales credencialesCS = default(Credenciales);
			Credenciales credencialesSAT = CredencialesExtension.mapping(consultaParametros.SATCredenciales);
			if (consultaParametros.TipoDescargaWS == TipoDescargaWS.LocalServiceSW)
			{
				RequestFactory request = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
				_csreporterImpp = new CSReporterImpl(request, null);
			}
			else if (consultaParametros.TipoDescargaWS == TipoDescargaWS.LocalServiceProxy)
			{
				RequestFactory request2 = new RequestFactory(null, null, null, 0, null);
				_csreporterImpp = new CSReporterImpl(request2, null);
			}
			else
			{
				if (consultaParametros.CSCredenciales == null)
				{
					throw new ArgumentNullException("Credenciales CS son requeridos");
				}
				credencialesCS = CredencialesExtension.mapping(consultaParametros.CSCredenciales);
				_csreporterImpp = new CSReporterImpl(credencialesCS);
			}
			VerificarConexion.IsConexionThrowNullConnection();
			_consulta = await _csreporterImpp.consultarAsync(credencialesSAT, parametros);
		}

		/// <summary>
		/// This and the following members delegate to _consulta, so they need a prior consultar or
		/// consultarAsync call.
		/// </summary>
		public string getFolio()
		{
			return _consulta.getFolio();
		}

		public bool isTerminada()
		{
			return _consulta.isTerminada();
		}

		public async Task<bool> isTerminadaAsync()
		{
			return await _consulta.isTerminadaAsync();
		}

		public string getStatus()
		{
			return _consulta.getStatus();
		}

		public async Task<string> getStatusAsync()
		{
			return await _consulta.getStatusAsync();
		}

		public bool isFallo()
		{
			return _consulta.isFallo();
		}

		public async Task<bool> isFalloAsync()
		{
			return await _consulta.isFalloAsync();
		}

		public int getEncontrado()
		{
			return _consulta.getEncontrado();
		}

		public string getPathZip()
		{
			return _consulta.getPathZip();
		}

		public int getTotalResultados()
		{
			return _consulta.getTotalResultados();
		}

		public async Task<int> getTotalResultadosAsync()
		{
			return await _consulta.getTotalResultadosAsync();
		}

		public int getPaginas()
		{
			return _consulta.getPaginas();
		}

		public async Task<int> getPaginasAsync()
		{
			return await _consulta.getPaginasAsync();
		}

		/// <summary>
		/// pagina is passed unchanged to the stored query; getPaginas gives the page count.
		/// </summary>
		public List<CFDIMeta> getResultados(int pagina)
		{
			return _consulta.getResultados(pagina);
		}

		public string getEmpresa()
		{
			// Read from the stored request parameters, not from the query result.
			return _consultaParametrosCS.SATCredenciales.Usuario.RFC_;
		}

		public string getIdContratacion()
		{
			return _consulta.getIDContratacion();
		}
	}
}
