/*
 * Runs a web-service query while a DoWorkerFormInfoCarga progress form shows status text. Both
 * entry points start the form, optionally show a message supplied by the caller, call the service
 * with the stored parameters and uuid, then stop the form. Any failure stops the form and is
 * rethrown as a plain Exception whose message is a fixed prefix plus the original text.
 * getIdContratacion passes straight through to the same service, so its value depends on what that
 * service holds after a query.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;

namespace TalleVex.src.Impl
{
    public class ConsultarImpl : IConsultarImpl
    {
        /// <summary>
        /// Created per instance, so each ConsultarImpl owns its own progress form and worker
        /// thread.
        /// </summary>
        private readonly DoWorkerFormInfoCarga _doWorker;
        private readonly ConsultaParametrosCS _consultaParametrosCS;
        private readonly IWSConsultarService _wsConsutaServic;
        private readonly string _uuid;
        private readonly string _mensaje;

        public ConsultarImpl(IWSConsultarService wsConsutaService, ConsultaParametrosCS consultaParametrosCS, string uuid = null, string mensaje = null)
        {
            _doWorker = new DoWorkerFormInfoCarga();
            _consultaParametrosCS = consultaParametrosCS;
            _wsConsutaServic = wsConsutaService;
            _uuid = uuid;
            _mensaje = mensaje;
        }

        public void consultar()
        {
            try
            {
                _doWorker.startThread();
                _doWorker.Mensaje = "Iniciando...";

                // With a custom message, the calling thread is held for two seconds after setting
                // it and before the query starts.
                if (_mensaje != null)
                {
                    _doWorker.Mensaje = _mensaje;
                    Thread.Sleep(2000);
                }

                _wsConsutaServic.consultar(_consultaParametrosCS, _uuid);

                _doWorker.stopThread();
                _doWorker.Mensaje = "Consulta éxitosa.";
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                throw new Exception("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }

        public async Task consultarAsync()
        {
            try
            {
                _doWorker.startThread();
                _doWorker.Mensaje = "Iniciando...";

                if (_mensaje != null)
                {
                    _doWorker.Mensaje = _mensaje;
                    // Thread.Sleep blocks the thread here even inside the async method, because it
                    // runs before the first await.
                    Thread.Sleep(2000);
                }

                await _wsConsutaServic.consultarAsync(_consultaParametrosCS, _uuid);

                _doWorker.stopThread();
                _doWorker.Mensaje = "Consulta éxitosa.";
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                throw new Exception("Error en generar la consulta | Mensaje: " + ex.Message);
            }
        }

        public string getIdContratacion()
        {
            return _wsConsutaServic.getIdContratacion();
        }
    }
}
