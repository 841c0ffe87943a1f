/*
 * Shows a FormInfoCarga2 progress form from a BackgroundWorker thread while the caller does other
 * work. startThread launches the worker, which creates the form, copies Mensaje into it every 100
 * ms and pumps messages with Application.DoEvents. stopThread requests cancellation and waits 200
 * ms; the loop then closes the form and exits. Mensaje is the channel between caller and form, and
 * the worker thread reads it without locking.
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
    public class DoWorkerFormInfoCarga : IDoWorker
    {
        private BackgroundWorker backgroup;
        private FormInfoCarga2 _infoCarga;
        public DoWorkerFormInfoCarga(TipoLog tipoLog = TipoLog.LOG_INFO)
        {
            backgroup = new BackgroundWorker();
            // Enabled so that stopThread's CancelAsync is allowed; cancellation is the only way
            // the polling loop ends.
            backgroup.WorkerSupportsCancellation = true;
            backgroup.DoWork += new DoWorkEventHandler(backgroup_DoWork);
            TipoLog = tipoLog;
        }

        private void backgroup_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                _infoCarga = new FormInfoCarga2(TipoLog);
                _infoCarga.Show();
                _infoCarga.BringToFront();
                _infoCarga.Focus();
                _infoCarga.Activate();
                _infoCarga.TopLevel = true;
                // Each run gives the form a new GUID as its temporary log name.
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

                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // Errors, including those raised by the form, are only logged at this instance's
                // TipoLog level.
                LoggerService.LogInfo("Error backgroup_DoWork | " + ex.Message, TipoLog);
            }
        }

        public void startThread()
        {
            try
            {
                // A second start while the form is showing is ignored, so repeated calls share one
                // form and one message.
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
        public string Mensaje { get; set; }
        public CancellationTokenSource CancellationTokenSource { get; set; }
        public TipoLog TipoLog { get; }
    }
}
