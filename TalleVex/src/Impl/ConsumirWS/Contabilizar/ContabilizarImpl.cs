/*
 * Runs the web-service count of invoices for a contract and deducts the counted total from the
 * plan's consumables, with a synchronous and an asynchronous path that follow the same steps. Each
 * send starts a progress worker, checks its inputs, creates a new counting service, reads its
 * total and, when the total is positive, records a DEDUCIBLE transaction for that amount. The
 * created service and the counting flag stay in fields, so getTotalContabilizados reads from the
 * last service a send created. Errors are logged and not rethrown.
 */
using System;
using System.Threading.Tasks;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using TalleVex.src.Utilerias.Worker;
using Common.Enum;
using Negocio.src.Servicio.DrariVex;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Servicio.WS_CS.Consulta;
using Negocio.src.Contratos.DrariVex;

namespace TalleVex.src.Impl.ConsumirWS.Contabilizar
{
    /// <summary>
    /// Counts invoices through the web service and deducts the counted total from the plan. Only
    /// the WS_Gateway_CS download type does any work. Other types return without counting or deducting.
    /// </summary>
    public class ContabilizarImpl : IContabilizar
    {
        IConsumosAuthService _consumosAuthService;
        IWSContabilizarService _wSContabilizarService = null;
        DoWorkerFormInfoCarga _doWorker;
        IContratacionLoginService _contratacionLoginService;
        /// <summary>
        /// Set by a WS_Gateway_CS send before it creates the service and never reset, so later
        /// reads keep using the service from the latest send.
        /// </summary>
        bool _isContabilizar = false;

        /// <summary>
        /// Either dependency may be passed in. When it is null, a default implementation is
        /// created, and the auth service default gets a null argument.
        /// </summary>
        public ContabilizarImpl(IConsumosAuthService? consumosAuthService = null,IContratacionLoginService? contratacionLoginService=null)
        {
            _consumosAuthService = consumosAuthService ?? new ConsumosAuthService(null);
            _contratacionLoginService = contratacionLoginService ?? new ContratacionLoginService();
        }

        /// <summary>
        /// Returns 0 until a WS_Gateway_CS send has created the service. After that it re-reads the
        /// service's count, so it reflects the most recent send.
        /// </summary>
        public int getTotalContabilizados()
        {
            int result = 0;
            if (_wSContabilizarService != null && _isContabilizar)
            {
                result = _wSContabilizarService.getTotalContabilizados();
            }
            return result;
        }
        public void send(TipoDescargaWS tipoDescargaWS, string uuid, string rfcContratacion, string passwordContratacion, string idContratacion, string token, Common.src.Model.Configuraciones.Configuracion? configuracion = null)
        {
            try
            {
                if (tipoDescargaWS == TipoDescargaWS.WS_Gateway_CS)
                {
                    _doWorker = new DoWorkerFormInfoCarga();
                    // The worker starts before validation, so the catch block can stop it when a
                    // check below throws.
                    _doWorker.startThread();

                    // Throws only when all three identifiers are null, so any single one is enough
                    // to proceed. Empty strings pass this check.
                    if (uuid == null && rfcContratacion == null && idContratacion == null)
                    {
                        throw new Exception("el UUID o rfc de contratación o el idContratación son requeridos");
                    }
                    if (token == null)
                    {
                        throw new Exception("Token no declarado");
                    }

                    _doWorker.Mensaje = "Verificando el plan...";


                    _doWorker.Mensaje = "¡Contabilizando las transacciones!";
                    _isContabilizar = true;
                    // A new service instance is created on each send and replaces the previous one
                    // held in the field.
                    _wSContabilizarService = new WSConsultaContabilizarService();
                    _wSContabilizarService.send(rfcContratacion, passwordContratacion, uuid, idContratacion,configuracion);
                    int _totalContabilizado = _wSContabilizarService.getTotalContabilizados();
                    // Only a positive total deducts. For example, 5 counted invoices call
                    // transacciones with DEDUCIBLE and an amount of 5, while 0 skips the call and
                    // is only logged.
                    if (_totalContabilizado > 0)
                    {
                        bool isTransaciones = _consumosAuthService.transacciones(token,Common.src.Enum.TipoAccionConsumo.DEDUCIBLE,_totalContabilizado, configuracion.Extras.TipoLicenciamiento);
                    }

                    Common.Loggin.LoggerService.LogInfo("Se contabilizarón: " + _totalContabilizado + " del rfc " + rfcContratacion);
                    _doWorker.stopThread();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the validation exceptions above, is only logged by its
                // message. The caller receives no exception and no result.
                _doWorker.stopThread();
                Common.Loggin.LoggerService.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as send, but the service call and the transaction are awaited, so the
        /// caller's thread is not blocked during them.
        /// </summary>
        public async Task sendAsync(TipoDescargaWS tipoDescargaWS, string uuid, string rfcContratacion, string passwordContratacion, string idContratacion, string token, Common.src.Model.Configuraciones.Configuracion? configuracion = null)
        {
            try
            {
                if (tipoDescargaWS == TipoDescargaWS.WS_Gateway_CS)
                {
                    _doWorker = new DoWorkerFormInfoCarga();
                    _doWorker.startThread();

                    if (uuid == null && rfcContratacion == null && idContratacion == null)
                    {
                        throw new Exception("el UUID o rfc de contratación o el idContratación son requeridos");
                    }
                    if (token == null)
                    {
                        throw new Exception("Token no declarado");
                    }

                    _doWorker.Mensaje = "Verificando el plan...";


                    _doWorker.Mensaje = "¡Contabilizando las transacciones!";
                    _isContabilizar = true;
                    _wSContabilizarService = new WSConsultaContabilizarService();
                    // The total is read only after the awaited send completes.
                    await _wSContabilizarService.sendAsync(rfcContratacion, passwordContratacion, uuid, idContratacion, configuracion);
                    int totalContabilizado = _wSContabilizarService.getTotalContabilizados();
                    if (totalContabilizado > 0)
                    {
                        bool isTransaciones = await _consumosAuthService.transaccionesAsync(token, Common.src.Enum.TipoAccionConsumo.DEDUCIBLE, totalContabilizado, configuracion.Extras.TipoLicenciamiento);
                    }

                    Common.Loggin.LoggerService.LogInfo("Se contabilizarón: " + totalContabilizado + " del rfc " + rfcContratacion);
                    _doWorker.stopThread();
                }
            }
            catch (Exception ex)
            {
                // As in send, errors from the awaited calls surface here and are logged instead of
                // being passed to the caller.
                _doWorker.stopThread();
                Common.Loggin.LoggerService.LogError(ex.Message);
            }
        }

    }
}
