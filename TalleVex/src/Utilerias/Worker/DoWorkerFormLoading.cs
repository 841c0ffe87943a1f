/*
 * Shows a FormLoading form from a BackgroundWorker thread and refreshes it every 100 ms with
 * Mensaje, pumping messages with Application.DoEvents until stopThread requests cancellation. It
 * has no TipoLog, so its errors are logged without a level argument, and it does not pass
 * CancellationTokenSource to the form.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Common.Loggin;
using TalleVex.Formularios;

namespace TalleVex.src.Utilerias.Worker
{
    public class DoWorkerFormLoading : IDoWorker
    {
        private BackgroundWorker backgroup;
        private FormLoading _loading;
        public DoWorkerFormLoading()
        {
            backgroup = new BackgroundWorker();
            backgroup.WorkerSupportsCancellation = true;
            // Without this handler RunWorkerAsync would run nothing; the handler is the loop that
            // owns the form.
            backgroup.DoWork += new DoWorkEventHandler(backgroup_DoWork);
        }

        private void backgroup_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _loading = new FormLoading();
                _loading.Show();
                _loading.BringToFront();
                _loading.Focus();

                while (true)
                {
                    // Cancellation is checked before each refresh, so the form closes about 100 ms
                    // at most after stopThread's request.
                    if (backgroup.CancellationPending)
                    {
                        e.Cancel = true;
                        _loading.Close();
                        break;
                    }

                    AccionMuestraEstado();

                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error backgroup_DoWork | " + ex.Message);
            }
        }

        public void startThread()
        {
            try
            {
                // A call while the worker is busy is ignored, which keeps a single form per
                // instance.
                if (!backgroup.IsBusy)
                {
                    backgroup.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error startThread | " + ex.Message);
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
                // stopThread returns after 200 ms whether or not the form has closed; if the
                // worker was never started, it only waits.
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error stopThread | " + ex.Message);
            }
        }

        private void AccionMuestraEstado()
        {
            _loading.MensajeTimer = Mensaje;
        }
        public string Mensaje { get; set; }
        public CancellationTokenSource CancellationTokenSource { get; set; }
    }
}
