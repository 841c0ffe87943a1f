/*
 * Sends an accounting request (contablizar) for one UUID under a contract through the CS gateway,
 * and keeps the returned query object so the accounted count can be read later. send and sendAsync
 * follow the same steps, one blocking and one awaited: check the required arguments, build
 * credentials and the proxy, create a new reporter, and store its result in _consulta.
 * getTotalContabilizados reads only that stored result, so it reflects whichever send call ran
 * last.
 */
using Negocio.src.Mappers;
using System;
using SolsaRen;

namespace Negocio.src.Servicio.WS_CS.Consulta
{
    public class WSConsultaContabilizarService : IWSContabilizarService
    {
        /// <summary>
        /// Replaced on every send call, so the reporter stays tied to the last request made.
        /// </summary>
        private ICloseableCSReporter _csreporterImpp;
        /// <summary>
        /// Null until a send call has stored a result; getTotalContabilizados relies on this to
        /// return 0.
        /// </summary>
        private IConsulta _consulta;

        /// <summary>
        /// Only rfcContratacion, uuid and idContrato are null-checked; passwordContracion goes to
        /// Credenciales as given.
        /// </summary>
        public async System.Threading.Tasks.Task sendAsync(string rfcContratacion, string passwordContracion, string uuid, string idContrato, Common.src.Model.Configuraciones.Configuracion Configuracion = null)
        {
            if (rfcContratacion == null)
            {
                throw new ArgumentNullException("El RFC de contración es requerid");
            }

            if (uuid == null)
            {
                throw new ArgumentNullException("El UUID de consulta es requerido");
            }

            if (idContrato == null)
            {
                throw new ArgumentNullException("El Id de contracto es requerido");
            }

            Credenciales credenciales = new Credenciales(rfcContratacion, passwordContracion);

            // Configuracion is optional; when it is null, the null-conditional access hands null
            // to getProxy instead of throwing here.
            var proxy = ConsultaParametrosCSMapToParametros.getProxy(Configuracion?.Proxy);

            #pragma warning disable CS0618 // Type or member is obsolete
            _csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl();
            #pragma warning restore CS0618 // Type or member is obsolete

            // The download type is always WS_Gateway_CS for this service, whatever the
            // configuration holds.
            this._consulta = await this._csreporterImpp.contablizarAsync(uuid, credenciales, idContrato, proxy, Common.Enum.TipoDescargaWS.WS_Gateway_CS);
        }

        public void send(string rfcContratacion, string passwordContracion, string uuid, string idContrato, Common.src.Model.Configuraciones.Configuracion Configuracion = null)
        {
            if (rfcContratacion == null)
            {
                throw new ArgumentNullException("El RFC de contración es requerid");
            }

            if (uuid == null)
            {
                throw new ArgumentNullException("El UUID de consulta es requerido");
            }

            if (idContrato == null)
            {
                throw new ArgumentNullException("El Id de contracto es requerido");
            }

            Credenciales credenciales = new Credenciales(rfcContratacion, passwordContracion);

            // Same proxy resolution as the awaited version, so both paths reach the reporter with
            // identical inputs.
            var proxy = ConsultaParametrosCSMapToParametros.getProxy(Configuracion?.Proxy);

            #pragma warning disable CS0618 // Type or member is obsolete
            _csreporterImpp = new SolsaRen.src.Impl.CSReporterImpl();
            #pragma warning restore CS0618 // Type or member is obsolete
            this._consulta = this._csreporterImpp.contablizar(uuid, credenciales, idContrato, proxy, Common.Enum.TipoDescargaWS.WS_Gateway_CS);
        }

        public int getTotalContabilizados()
        {
            // Returns 0 both before any send and when the reporter returned no query object.
            if (this._consulta != null)
            {
                return this._consulta.getContabilizar();
            }
            return 0;
        }
    }
}
