/*
 * Follows the same progress-form pattern as DoWorkerFormInfoCarga but uses
 * FormInfoCargaSinAbortar. On every 100 ms tick it also hands the form the current
 * CancellationTokenSource and the BackgroundWorker itself. startThread starts the polling loop on
 * a worker thread; stopThread requests cancellation and waits 200 ms, after which the loop closes
 * the form. Because the token source is copied again on every tick, a caller may set or replace
 * CancellationTokenSource after startThread and the form receives it within about 100 ms.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Common.src.Enum;
using Common.Loggin;
using TalleVex.src.Formularios.InformaciónCarga;

namespace TalleVex.src.Utilerias.Worker
{
    internal class DoWorkerFormInfoCargaSinAbortar : IDoWorker
    {
        private BackgroundWorker backgroup;
        private FormInfoCargaSinAbortar _infoCarga;
        public DoWorkerFormInfoCargaSinAbortar(TipoLog tipoLog = TipoLog.LOG_INFO)
        {
            backgroup = new BackgroundWorker();
            backgroup.WorkerSupportsCancellation = true;
            // The handler runs on a thread-pool thread, so the form is created and pumped there
            // rather than on the caller's UI thread.
            backgroup.DoWork += new DoWorkEventHandler(backgroup_DoWork);
            TipoLog = tipoLog;
        }

        private void backgroup_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _infoCarga = new FormInfoCargaSinAbortar(TipoLog);
                _infoCarga.Show();
                _infoCarga.BringToFront();
                _infoCarga.Focus();
                // Unlike DoWorkerFormInfoCarga, this form is not activated or made top-level here.
                _infoCarga.NombreLogTemporal = Guid.NewGuid().ToString();
                while (true)
                {
                    if (backgroup.CancellationPending)
                    {
                        e.Cancel = true;
                        _infoCarga.Close();
                        break;
                    }

                    AccionMuestraEstado();
                    AccioCancelar();
                    // Gives the form a reference to the worker that runs this same loop.
                    AccionCancelarWorker();

                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error backgroup_DoWork | " + ex.Message, TipoLog);
            }
        }

        public void startThread()
        {
            try
            {
                // Repeated starts while the worker is running are ignored.
                if (!backgroup.IsBusy)
                {
                    backgroup.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error startThread | " + ex.Message, TipoLog);
            }
        }

        public void stopThread()
        {
            try
            {
                if (backgroup.WorkerSupportsCancellation)
                {
                    backgroup.CancelAsync();
                }
                // The loop checks for cancellation every 100 ms, so this fixed 200 ms pause gives
                // it time to see the request before the caller continues.
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error stopThread | " + ex.Message, TipoLog);
            }
        }

        private void AccionMuestraEstado()
        {
            _infoCarga.MensajeTimer = Mensaje;
        }

        private void AccioCancelar()
        {
            _infoCarga.CancellationTokenSource = CancellationTokenSource;
        }

        public void AccionCancelarWorker()
        {
            _infoCarga.BackgroundWorker = backgroup;
        }

        public CancellationTokenSource CancellationTokenSource { get; set; }
        public string Mensaje { get; set; }
        public TipoLog TipoLog { get; }
    }
}
