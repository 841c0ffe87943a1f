/*
 * Runs a CFDI search through CSReporterImpl.buscar, passing the uuidConsulta identifier with
 * parameters mapped by the same mapper as the normal query. The resulting IConsulta is stored in
 * _consulta, and every getter reads it, so consultar or consultarAsync must run first. The
 * connection mode comes from TipoDescargaWS as in the normal query. The default mode builds the
 * reporter with no arguments, and no CS or SAT credentials are passed to it. getIdContratacion
 * always throws NotSupportedException.
 */
using Common.src.Utilerias;
using Negocio.src.Models.Builders;
using Negocio.src.Mappers;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using SolsaRen;
using SolsaRen.src.Impl.Utils;
using SolsaRen.src.Impl;

namespace Negocio.src.Servicio.WS_CS
{
	public class WSConsultarUUIDConsultaService : IWSConsultarService
	{
		private ConsultaParametrosCS _consultaParametrosCS;

		private ICloseableCSReporter _csreporterImpp;

		private IConsulta _consulta;

		public void consultar(ConsultaParametrosCS consultaParametros, string uuidConsulta = null)
		{
			// Stored first so that getEmpresa can later read SATCredenciales from these
			// parameters.
			_consultaParametrosCS = consultaParametros;
			Parametros parametros = ConsultaParametrosCSMapToParametros.MappingParametrosNormalWSCSMapToParametros(consultaParametros);
			// LocalServiceSW uses the UriRequest endpoint and LocalServiceProxy uses an all-null
			// RequestFactory with port 0, as in the normal query; the default case builds
			// CSReporterImpl with no arguments.
			switch (consultaParametros.TipoDescargaWS)
			{
			case Common.Enum.TipoDescargaWS.LocalServiceSW:
			{
				RequestFactory request2 = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
				_csreporterImpp = new CSReporterImpl(request2, null);
				break;
			}
			case Common.Enum.TipoDescargaWS.LocalServiceProxy:
			{
				RequestFactory request = new RequestFactory(null, null, null, 0, null);
				_csreporterImpp = new CSReporterImpl(request, null);
				break;
			}
			default:
				_csreporterImpp = new CSReporterImpl();
				break;
			}
			VerificarConexion.IsConexionThrowNullConnection();
			// buscar receives the identifier where the normal query passes SAT credentials.
			_consulta = _csreporterImpp.buscar(uuidConsulta, parametros);
		}

		/// <summary>
		/// Same steps as consultar. Nothing here is awaited and buscar is called synchronously, so
		/// the method finishes before it returns an already completed Task.
		/// </summary>
		public async Task consultarAsync(ConsultaParametrosCS consultaParametros, string uuidConsulta = null)
		{
			_consultaParametrosCS = consultaParametros;
			Parametros parametros = ConsultaParametrosCSMapToParametros.MappingParametrosNormalWSCSMapToParametros(consultaParametros);
			switch (consultaParametros.TipoDescargaWS)
			{
			case Common.Enum.TipoDescargaWS.LocalServiceSW:
			{
				RequestFactory request2 = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
				_csreporterImpp = new CSReporterImpl(request2, null);
				break;
			}
			case Common.Enum.TipoDescargaWS.LocalServiceProxy:
			{
				RequestFactory request = new RequestFactory(null, null, null, 0, null);
				_csreporterImpp = new CSReporterImpl(request, null);
				break;
			}
			default:
				_csreporterImpp = new CSReporterImpl();
				break;
			}
			VerificarConexion.IsConexionThrowNullConnection();
			_consulta = _csreporterImpp.buscar(uuidConsulta, parametros);
		}

		/// <summary>
		/// Getters delegate to the query stored by the last consultar or consultarAsync call.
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
		/// pagina is passed unchanged to the stored query.
		/// </summary>
		public List<CFDIMeta> getResultados(int pagina)
		{
			return _consulta.getResultados(pagina);
		}

		public string getEmpresa()
		{
			// The company is the taxpayer whose CFDIs were queried, as in the other searches.
			return _consultaParametrosCS.SATCredenciales.Usuario.RFC_;
		}

		public string getIdContratacion()
		{
			// This search type has no contract ID, so callers using IWSConsultarService must not
			// rely on this method for UUID searches.
			throw new NotSupportedException();
		}
	}
}
