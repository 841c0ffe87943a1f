/*
 * Starts a query against the CS web service using the folio parameter mapping, then exposes the
 * resulting query object's status, counts, pages, zip path and CFDIMeta results. consultar and
 * consultarAsync share one path: validate the parameters, map them and the SAT credentials, choose
 * how the reporter reaches the service from TipoDescargaWS, run the connection check, and store
 * the reporter's query in _consulta. Every getter except getEmpresa forwards to _consulta, so one
 * consultar call must complete first. A later call replaces the stored parameters, reporter and
 * query.
 */
using Common.Enum;
using Common.src.Utilerias;
using Negocio.src.Models.Builders;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaRen;
using SolsaRen.src.Impl.Utils;
using Cred = Negocio.src.Mappers.WS_CS.CredencialesExtension;

namespace Negocio.src.Servicio.WS_CS.Consulta
{
    public class WSConsultaFolioService : IWSConsultarService
    {
        /// <summary>
        /// Kept only so getEmpresa can read the SAT RFC back from the parameters of the last call.
        /// </summary>
        private ConsultaParametrosCS _consultaParametrosCS;
        private ICloseableCSReporter _csreporterImpp;
        private IConsulta _consulta;

        public async Task consultarAsync(ConsultaParametrosCS consultaParametros, string folio = null)
        {
            // The parameters are stored before the SAT credential check, so a call rejected for
            // missing SAT credentials still leaves them here.
            _consultaParametrosCS = consultaParametros ?? throw new ArgumentNullException("Los parametros de búsqueda al WS de CS son requeridos.");
            if (consultaParametros.SATCredenciales == null)
            {
                throw new ArgumentNullException("Credenciales SAT son requeridos");
            }

            // Parameters and SAT credentials are mapped before the mode branch, so a mapping
            // failure surfaces in TEST and DUMMY modes as well.
            var parametros = Mappers.ConsultaParametrosCSMapToParametros.MappingParametrosFolioWSCSMapToParametros(consultaParametros);
            var credencialesSAT = Cred.mapping(consultaParametros.SATCredenciales);
            if (consultaParametros.TipoDescargaWS == TipoDescargaWS.TEST)
            {
                // TEST builds the request target from the five UriRequest fields, so UriRequest
                // must be set in this mode; CS credentials are not required.
                var request = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
                #pragma warning disable CS0618 // Type or member is obsolete
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
                #pragma warning restore CS0618 // Type or member is obsolete
            }
            else if (consultaParametros.TipoDescargaWS == TipoDescargaWS.DUMMY)
            {
                // DUMMY uses RequestFactory's parameterless constructor and, like TEST, skips the
                // CS credential check.
                var request = new RequestFactory();
                #pragma warning disable CS0618 // Type or member is obsolete
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
                #pragma warning restore CS0618 // Type or member is obsolete
            }
            else
            {
                // Any download type other than TEST or DUMMY requires CS credentials, which are
                // bound into the reporter instead of a RequestFactory.
                if (consultaParametros.CSCredenciales == null)
                {
                    throw new ArgumentNullException("Credenciales CS son requeridos");
                }
                var credencialesCS = Cred.mapping(consultaParametros.CSCredenciales);
                #pragma warning disable CS0618 // Type or member is obsolete
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(credencialesCS);
                #pragma warning restore CS0618 // Type or member is obsolete
            }

            // Runs after the reporter is built and before the query is sent, in every mode
            // including DUMMY.
            VerificarConexion.IsConexionThrowNullConnection();

            // SAT credentials travel with the query itself; the CS credentials or request factory
            // were bound into the reporter above.
            this._consulta = await this._csreporterImpp.consultarAsync(credencialesSAT, parametros);
        }

        public void consultar(ConsultaParametrosCS consultaParametros, string folio = null)
        {
            _consultaParametrosCS = consultaParametros ?? throw new ArgumentNullException("Los parametros de búsqueda al WS de CS son requeridos.");
            if (consultaParametros.SATCredenciales == null)
            {
                throw new ArgumentNullException("Credenciales SAT son requeridos");
            }

            var parametros = Mappers.ConsultaParametrosCSMapToParametros.MappingParametrosFolioWSCSMapToParametros(consultaParametros);
            var credencialesSAT = Cred.mapping(consultaParametros.SATCredenciales);
            if (consultaParametros.TipoDescargaWS == TipoDescargaWS.TEST)
            {
                var request = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
#pragma warning disable CS0618 // Type or member is obsolete
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
#pragma warning restore CS0618 // Type or member is obsolete
            }
            else if (consultaParametros.TipoDescargaWS == TipoDescargaWS.DUMMY)
            {
                var request = new RequestFactory();
#pragma warning disable CS0618 // Type or member is obsolete
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
                #pragma warning restore CS0618 // Type or member is obsolete
            }
            else
            {
                if (consultaParametros.CSCredenciales == null)
                {
                    throw new ArgumentNullException("Credenciales CS son requeridos");
                }
                var credencialesCS = Cred.mapping(consultaParametros.CSCredenciales);
#pragma warning disable CS0618 // Type or member is obsolete
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(credencialesCS);
#pragma warning restore CS0618 // Type or member is obsolete
            }

            VerificarConexion.IsConexionThrowNullConnection();

            // Blocking counterpart of the awaited query; its result feeds the same getters.
            this._consulta = this._csreporterImpp.consultar(credencialesSAT, parametros);
        }

        /// <summary>
        /// No guard on _consulta: calling this or any getter below before a consultar call has
        /// finished throws NullReferenceException.
        /// </summary>
        public string getFolio() => this._consulta.getFolio();

        public bool isTerminada() => this._consulta.isTerminada();
        /// <summary>
        /// Async getters await the query object's own async calls, which can differ from the cached
        /// sync values.
        /// </summary>
        public async Task<bool> isTerminadaAsync() => await this._consulta.isTerminadaAsync();

        public string getStatus() => this._consulta.getStatus();
        public async Task<string> getStatusAsync() => await this._consulta.getStatusAsync();

        public bool isFallo() => this._consulta.isFallo();
        public async Task<bool> isFalloAsync() => await this._consulta.isFalloAsync();

        public int getEncontrado() => this._consulta.getEncontrado();

        public string getPathZip() => this._consulta.getPathZip();

        public int getTotalResultados() => this._consulta.getTotalResultados();
        public async Task<int> getTotalResultadosAsync() => await this._consulta.getTotalResultadosAsync();

        public int getPaginas() => this._consulta.getPaginas();
        public async Task<int> getPaginasAsync() => await this._consulta.getPaginasAsync();

        /// <summary>
        /// pagina goes to the query object unchecked; getPaginas reports how many pages it has.
        /// </summary>
        public List<CFDIMeta> getResultados(int pagina) => this._consulta.getResultados(pagina);

        /// <summary>
        /// Read from the stored SAT credentials, not from the service response, so it needs only
        /// the parameters of the last call.
        /// </summary>
        public string getEmpresa() => this._consultaParametrosCS.SATCredenciales.Usuario.RFC_;

        public string getIdContratacion() => this._consulta.getIDContratacion();
    }
}
