/*
 * Shows a dialog that compares the estimated time of processing a batch of CFDI with and without a
 * per-item status check, then saves the user's choice into the configuration. The constructor
 * stores the configuration and the item count. The Load handler fills the time and total labels
 * from that count. Either button writes "true" or "false" into both SAT status settings, saves the
 * configuration and closes the dialog.
 */
using Common.src.Model.Configuraciones;
using Guna.UI.WinForms;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using System;
using System.Windows.Forms;
using Negocio;

namespace TalleVex.src.Formularios.WS_SAT
{
    public partial class ConfirmacionVerificarEstatusForm : Form
    {
        /// <summary>
        /// This starting value is replaced by the constructor argument, so saving writes the object
        /// the caller passed in.
        /// </summary>
        private Configuracion _configuracion = Startup.Configuracion;
        private FormListadoWSSAT _form;
        /// <summary>
        /// Kept as the text "true" or "false" because it is assigned directly to the two SAT
        /// settings properties.
        /// </summary>
        private string _isVerificarEstatus = "false";
        /// <summary>
        /// The constructor must set this before Load runs, since both the time estimates and the
        /// count labels read it.
        /// </summary>
        private int _total = 0;
        public ConfirmacionVerificarEstatusForm(Configuracion configuracion, FormListadoWSSAT form, int total)
        {
            InitializeComponent();
            _form = form;
            _configuracion = configuracion;
            _total = total;
        }

        private void gunaAdvenceButton1_Click(object sender, EventArgs e)
        {
            _isVerificarEstatus = "true";
            guardarConfiguracion();
        }

        private void gunaAdvenceButton2_Click(object sender, EventArgs e)
        {
            _isVerificarEstatus = "false";
            guardarConfiguracion();
        }

        /// <summary>
        /// Both settings get the same value, so one choice turns status checking and revalidation
        /// on or off together. The save happens before Close.
        /// </summary>
        private void guardarConfiguracion()
        {
            IConfiguracionService _configService;
            _configService = new ConfiguracionService();
            _configuracion.Settings.SAT.IsEstatus = _isVerificarEstatus;
            _configuracion.Settings.SAT.IsRevalidarEstatus = _isVerificarEstatus;
            _configService.save(_configuracion);
            Close();
        }

        private void calcularTiempoestimado(int total)
        {
            // Fixed per-item rates are used: 0.20 s for the fast path and 3.5 s for the slow one.
            // For 1000 items that gives 200 s and 3500 s.
            double tiempoRapido = total * 0.20;
            double tiempoLento = total * 3.5;
            //{ 58 min en 1000 fact }
            TimeSpan timeLento = TimeSpan.FromSeconds(tiempoLento);
            TimeSpan timeRapido = TimeSpan.FromSeconds(tiempoRapido);
            // These are the parts of the span, not totals. For example, 3500 s gives 0 days, 0
            // hours, 58 minutes and 20 seconds.
            int diasL = timeLento.Days;
            int horasL = timeLento.Hours;
            int minL = timeLento.Minutes;
            int segL = timeLento.Seconds;

            int diasR = timeRapido.Days;
            int horasR = timeRapido.Hours;
            int MinR = timeRapido.Minutes;
            int segR = timeRapido.Seconds;

            string tiemLento = "";
            string tiemRapido = "";
            string minutosStr = "";
            string minutosStrR = "";
            string segundosStr = "";
            string segundosStrR = "";
            string dispForStringL = "";
            string dispForStringR = "";
            // Days are only shown when hours exceed 1. With 0 or 1 day the singular "día" is used
            // and a "0 día" prefix is stripped.
            if (horasL > 1)
            {
                if (diasL > 1)
                {
                    dispForStringL = string.Format("{0} días {1} horas {2} minutos {3} segundos", diasL, horasL, minL, segL);
                }
                else
                {
                    dispForStringL = string.Format("{0} día {1} horas {2} minutos {3} segundos", diasL, horasL, minL, segL);
                    dispForStringL = dispForStringL.Replace("0 día", "");
                }
                tiemLento = dispForStringL;
            }
            else
            {
                // An hour count of 0 or 1 uses the singular "hora". A zero hour is removed and
                // leaves a leading space, so 3500 s becomes " 58 minutos 20 segundos".
                dispForStringL = string.Format("{0} hora {1} minutos {2} segundos", horasL, minL, segL);
                dispForStringL = dispForStringL.Replace("0 hora", "");
                tiemLento = dispForStringL;
            }


            if (horasR > 1)
            {
                if (diasR > 1)
                {
                    dispForStringR = string.Format("{0} días {1} horas {2} minutos {3} segundos", diasR, horasR, MinR, segR);
                }
                else
                {
                    dispForStringR = string.Format("{0} día {1} horas {2} minutos {3} segundos", diasR, horasR, MinR, segR);
                    dispForStringR = dispForStringR.Replace("0 día", "");
                }
                tiemRapido = dispForStringR;
            }
            else
            {
                dispForStringR = string.Format("{0} hora {1} minutos {2} segundos", horasR, MinR, segR);
                dispForStringR = dispForStringR.Replace("0 hora", "");
                tiemRapido = dispForStringR;
            }

            // For 0 or 1 minute the word becomes singular and "0 minuto" is dropped. For 70 s, " 1
            // minutos 10 segundos" becomes " 1 minuto 10 segundos".
            if (minL <= 1)
            {

                minutosStr = dispForStringL.Replace("minutos", "minuto");
                minutosStr = minutosStr.Replace("0 minuto", "");
                tiemLento = minutosStr;
            }
            if (MinR <= 1)
            {

                minutosStrR = dispForStringR.Replace("minutos", "minuto");
                minutosStrR = minutosStrR.Replace("0 minuto", "");
                tiemRapido = minutosStrR;
            }
            // The seconds fix starts from the minute-adjusted text when there is one, so both
            // fixes add up. For 20 items the fast path takes 4 s and ends as "  4 segundos".
            if (segL <= 1)
            {
                if (string.IsNullOrEmpty(minutosStr))
                {
                    segundosStr = dispForStringL.Replace("segundos", "segundo");
                    segundosStr = segundosStr.Replace("0 segundo", "");
                }
                else
                {
                    segundosStr = minutosStr.Replace("segundos", "segundo");
                    segundosStr = segundosStr.Replace("0 segundo", "");
                }
                tiemLento = segundosStr;
            }
            if (segR <= 1)
            {
                if (string.IsNullOrEmpty(minutosStrR))
                {
                    segundosStrR = dispForStringR.Replace("segundos", "segundo");
                    segundosStrR = segundosStrR.Replace("0 segundo", "");
                }
                else
                {
                    segundosStrR = minutosStrR.Replace("segundos", "segundo");
                    segundosStrR = segundosStrR.Replace("0 segundo", "");
                }

                tiemRapido = segundosStrR;
            }

            lbTiempoRapido.Text = tiemRapido;
            lbTiempoLento.Text = tiemLento;

            // N0 adds group separators from the current culture, so 1000 shows as "1,000 CFDIs"
            // under en-US. Both panels show the same count.
            lbTotalRapido.Text = _total.ToString("N0") + " CFDIs";
            lbTotalLento.Text = _total.ToString("N0") + " CFDIs";

        }

        /// <summary>
        /// Runs when the form loads, after the constructor has set the total.
        /// </summary>
        private void ConfirmacionVerificarEstatusForm_Load(object sender, EventArgs e)
        {
            calcularTiempoestimado(_total);
        }
    }
}
