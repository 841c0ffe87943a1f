using Common.src.Model.Certificados;
using Negocio;
using Negocio.src.Certificados.EFirma;
using Negocio.src.Servicio.Certificados;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.WS_SAT
{
    /// <summary>
    /// Asks for a new bulk-download request to the SAT web service: the company e.firma (FIEL), the
    /// date range, issued or received, and CFDI or metadata. Solicitar closes with OK and
    /// getParametrosWSSAT returns the request.
    /// </summary>
    public class FormDialogWSSATNuevo : Form
    {
        private readonly IDbConnection _connection;
        private readonly ComboBox cbFirma;
        private readonly DateTimePicker dtFechaInicial;
        private readonly DateTimePicker dtFechaFinal;
        private readonly ComboBox cbTipo;
        private readonly ComboBox cbTipoSolicitud;

        public FormDialogWSSATNuevo(IDbConnection connection, string token)
        {
            _connection = connection;
            cbFirma = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Width = 260, DisplayMember = "RFC" };
            dtFechaInicial = new DateTimePicker { Location = new Point(130, 44), Width = 260, Value = DateTime.Today.AddMonths(-1) };
            dtFechaFinal = new DateTimePicker { Location = new Point(130, 76), Width = 260, Value = DateTime.Today };
            cbTipo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 108), Width = 260 };
            cbTipo.Items.AddRange(new object[] { "Emitidos", "Recibidos" });
            cbTipo.SelectedIndex = 0;
            cbTipoSolicitud = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 140), Width = 260 };
            cbTipoSolicitud.Items.AddRange(new object[] { "CFDI", "Metadata" });
            cbTipoSolicitud.SelectedIndex = 0;
            Button solicitar = new Button { Text = "Solicitar", Location = new Point(234, 176) };
            Button cancelar = new Button { Text = "Cancelar", Location = new Point(315, 176), DialogResult = DialogResult.Cancel };
            solicitar.Click += (sender, e) =>
            {
                if (cbFirma.SelectedItem == null)
                {
                    MessageBox.Show("Registre primero la e.firma (FIEL) de la empresa.");
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] {
                etiqueta("e.firma (FIEL)", 15), cbFirma, etiqueta("Fecha inicial", 47), dtFechaInicial, etiqueta("Fecha final", 79), dtFechaFinal,
                etiqueta("Comprobantes", 111), cbTipo, etiqueta("Solicitud", 143), cbTipoSolicitud, solicitar, cancelar });
            AcceptButton = solicitar;
            CancelButton = cancelar;
            Text = "Nueva solicitud de descarga masiva";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(404, 212);

            foreach (EmpresaFIELModel firma in new FirmaService(connection, Startup.Configuracion).getAll() ?? Enumerable.Empty<EmpresaFIELModel>())
            {
                cbFirma.Items.Add(firma);
            }
            if (cbFirma.Items.Count > 0)
                cbFirma.SelectedIndex = 0;
        }

        public ParametrosBusquedaWSSAT getParametrosWSSAT()
        {
            EmpresaFIELModel firma = (EmpresaFIELModel)cbFirma.SelectedItem;
            DateTime inicio = dtFechaInicial.Value.Date;
            DateTime fin = dtFechaFinal.Value.Date.AddDays(1).AddSeconds(-1);
            return new ParametrosBusquedaWSSAT
            {
                RFC = firma.RFC ?? firma.RFCEmpresa,
                FirmaModel = firma,
                FechaInicio = inicio.ToString("yyyy-MM-ddTHH:mm:ss"),
                FechaFinal = fin.ToString("yyyy-MM-ddTHH:mm:ss"),
                fechaInicialTime = inicio,
                fechaFinalTime = fin,
                Tipo = cbTipo.SelectedIndex == 0 ? "1" : "2",
                TipoSolicitud = cbTipoSolicitud.SelectedItem.ToString(),
                Configuracion = Startup.Configuracion,
                connection = _connection,
            };
        }

        private static Label etiqueta(string texto, int y)
        {
            return new Label { Text = texto, Location = new Point(12, y), AutoSize = true };
        }
    }
}
