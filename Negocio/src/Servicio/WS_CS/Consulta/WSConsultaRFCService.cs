/*
 * Starts a query against the CS web service using the normal parameter mapping and exposes the
 * resulting query object's status, counts, pages, zip path and CFDIMeta results. Both consultar
 * variants validate the input, map parameters and SAT credentials, build a reporter whose
 * transport depends on TipoDescargaWS, run the connection check, and keep the returned query in
 * _consulta. Getters other than getEmpresa read that query, so a consultar call must finish before
 * they are used. Each new call overwrites the parameters, reporter and query of the previous one.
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
    public class WSConsultaRFCService : IWSConsultarService
    {
        /// <summary>
        /// Holds the last parameters so getEmpresa can return their SAT RFC without asking the
        /// service.
        /// </summary>
        private ConsultaParametrosCS _consultaParametrosCS;
        private ICloseableCSReporter _csreporterImpp;
        private IConsulta _consulta;

        public async Task consultarAsync(ConsultaParametrosCS consultaParametros, string folio = null)
        {
            // Assigned before validation, so parameters with null SAT credentials remain stored
            // after the exception.
            _consultaParametrosCS = consultaParametros ?? throw new ArgumentNullException("Los parametros de búsqueda al WS de CS son requeridos.");
            if (_consultaParametrosCS.SATCredenciales == null)
            {
                throw new ArgumentNullException("Credenciales SAT son requeridos");
            }

            // Uses the normal mapping; the mapping and the SAT credential mapping run before the
            // mode branch, so their errors surface in all modes.
            var parametros = Mappers.ConsultaParametrosCSMapToParametros.MappingParametrosNormalWSCSMapToParametros(consultaParametros);            
            var credencialesSAT = Cred.mapping(consultaParametros.SATCredenciales);
            if (consultaParametros.TipoDescargaWS == TipoDescargaWS.TEST)
            {
                // TEST points the RequestFactory at the schema, host, path, port and method from
                // UriRequest, which must therefore be non-null here.
                var request = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
#pragma warning disable CS0618 // Tipo o miembro obsoleto
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
#pragma warning restore CS0618 // Tipo o miembro obsoleto
            }
            else if (consultaParametros.TipoDescargaWS == TipoDescargaWS.DUMMY)
            {
                // DUMMY builds a default RequestFactory and needs neither UriRequest nor CS
                // credentials.
                var request = new RequestFactory();
#pragma warning disable CS0618 // Tipo o miembro obsoleto
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
#pragma warning restore CS0618 // Tipo o miembro obsoleto
            }
            else
            {
                // Only download types other than TEST and DUMMY reach this check and require CS
                // credentials.
                if (consultaParametros.CSCredenciales == null)
                {
                    throw new ArgumentNullException("Credenciales CS son requeridos");
                }
                var credencialesCS = Cred.mapping(consultaParametros.CSCredenciales);
#pragma warning disable CS0618 // Tipo o miembro obsoleto
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(credencialesCS);
#pragma warning restore CS0618 // Tipo o miembro obsoleto
            }

            // The check happens before any request is sent, in every mode.
            VerificarConexion.IsConexionThrowNullConnection();

            // SAT credentials and mapped parameters are passed per query; transport or CS
            // credentials were fixed in the reporter.
            this._consulta = await this._csreporterImpp.consultarAsync(credencialesSAT, parametros);
        }

        public void consultar(ConsultaParametrosCS consultaParametros, string folio = null)
        {
            _consultaParametrosCS = consultaParametros ?? throw new ArgumentNullException("Los parametros de búsqueda al WS de CS son requeridos.");
            if (_consultaParametrosCS.SATCredenciales == null)
            {
                throw new ArgumentNullException("Credenciales SAT son requeridos");
            }

            var parametros = Mappers.ConsultaParametrosCSMapToParametros.MappingParametrosNormalWSCSMapToParametros(consultaParametros);
            var credencialesSAT = Cred.mapping(consultaParametros.SATCredenciales);
            if (consultaParametros.TipoDescargaWS == TipoDescargaWS.TEST)
            {
                var request = new RequestFactory(consultaParametros.UriRequest.wsSchema, consultaParametros.UriRequest.wsHost, consultaParametros.UriRequest.wsPath, consultaParametros.UriRequest.wsPort, consultaParametros.UriRequest.wsMethod);
#pragma warning disable CS0618 // Tipo o miembro obsoleto
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
#pragma warning restore CS0618 // Tipo o miembro obsoleto
            }
            else if (consultaParametros.TipoDescargaWS == TipoDescargaWS.DUMMY)
            {
                var request = new RequestFactory();
#pragma warning disable CS0618 // Tipo o miembro obsoleto
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(request);
#pragma warning restore CS0618 // Tipo o miembro obsoleto
            }
            else
            {
                if (consultaParametros.CSCredenciales == null)
                {
                    throw new ArgumentNullException("Credenciales CS son requeridos");
                }
                var credencialesCS = Cred.mapping(consultaParametros.CSCredenciales);
#pragma warning disable CS0618 // Tipo o miembro obsoleto
                this._csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl(credencialesCS);
#pragma warning restore CS0618 // Tipo o miembro obsoleto
            }

            VerificarConexion.IsConexionThrowNullConnection();

            // Blocking form of the same query; the stored result serves the same getters as the
            // awaited one.
            this._consulta = this._csreporterImpp.consultar(credencialesSAT, parametros);
        }

        /// <summary>
        /// These getters do not check _consulta, so using them before consultar completes throws
        /// NullReferenceException.
        /// </summary>
        public string getFolio() => this._consulta.getFolio();

        public bool isTerminada() => this._consulta.isTerminada();
        /// <summary>
        /// Each async getter awaits the query object's matching async method rather than reusing a
        /// sync value.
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
        /// pagina is forwarded unchecked; getPaginas gives the number of pages available.
        /// </summary>
        public List<CFDIMeta> getResultados(int pagina) => this._consulta.getResultados(pagina);

        /// <summary>
        /// Taken from the stored SAT credentials, not from the query result.
        /// </summary>
        public string getEmpresa() => this._consultaParametrosCS.SATCredenciales.Usuario.RFC_;

        public string getIdContratacion() => this._consulta.getIDContratacion();
    }
}
