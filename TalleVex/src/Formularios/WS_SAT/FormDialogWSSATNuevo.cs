/*
 * Builds a fixed-layout dialog in code whose combo holds the stored e.firma models, filled from
 * FirmaService when the form is built and again after each successful Cargar. Cargar builds a
 * model from the .cer, .key and password boxes, replaces any stored one with that RFC and
 * reselects it. Solicitar closes with OK only once a firma is selected, and the caller then calls
 * getParametrosWSSAT, which turns the selection, the two dates and the two combos into the request
 * parameters.
 */
using Common.src.Model.Certificados;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Certificados.EFirma;
using Negocio.src.Servicio.Certificados;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace TalleVex.src.Formularios.WS_SAT
{
    /// <summary>
    /// Asks for a new bulk-download request to the SAT web service: the company e.firma (FIEL), the
    /// date range, issued or received, and CFDI or metadata. Solicitar closes with OK and
    /// getParametrosWSSAT returns the request. Cargar loads an e.firma from its .cer, .key and password
    /// (EFirma writes its PFX into Storage.PathCertificadoPFX), stores it and selects it.
    /// </summary>
    public class FormDialogWSSATNuevo : Form
    {
        /// <summary>
        /// Used to build each FirmaService and passed on in the request parameters.
        /// </summary>
        private readonly IDbConnection _connection;
        private readonly ComboBox cbFirma;
        private readonly DateTimePicker dtFechaInicial;
        private readonly DateTimePicker dtFechaFinal;
        private readonly ComboBox cbTipo;
        private readonly ComboBox cbTipoSolicitud;
        private readonly TextBox txtCer;
        private readonly TextBox txtKey;
        private readonly TextBox txtPassword;

        public FormDialogWSSATNuevo(IDbConnection connection, string token)
        {
            _connection = connection;
            // DisplayMember makes the combo show each EmpresaFIELModel item by its RFC property.
            cbFirma = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Width = 260, DisplayMember = "RFC" };
            // The default range runs from one month before today to today.
            dtFechaInicial = new DateTimePicker { Location = new Point(130, 44), Width = 260, Value = DateTime.Today.AddMonths(-1) };
            dtFechaFinal = new DateTimePicker { Location = new Point(130, 76), Width = 260, Value = DateTime.Today };
            cbTipo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 108), Width = 260 };
            cbTipo.Items.AddRange(new object[] { "Emitidos", "Recibidos" });
            // Index 0 (Emitidos) becomes Tipo "1" in getParametrosWSSAT and Recibidos becomes "2",
            // so reordering these items changes the request.
            cbTipo.SelectedIndex = 0;
            cbTipoSolicitud = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 140), Width = 260 };
            cbTipoSolicitud.Items.AddRange(new object[] { "CFDI", "Metadata" });
            // The item text itself becomes TipoSolicitud, so renaming CFDI or Metadata changes
            // what is sent.
            cbTipoSolicitud.SelectedIndex = 0;
            txtCer = new TextBox { Name = "txtCer", Location = new Point(130, 172), Width = 224 };
            txtKey = new TextBox { Name = "txtKey", Location = new Point(130, 204), Width = 224 };
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(130, 236), Width = 179, UseSystemPasswordChar = true };
            Button cargar = new Button { Name = "btnCargar", Text = "Cargar", Location = new Point(315, 235) };
            cargar.Click += (sender, e) => cargarFirma();
            Button solicitar = new Button { Text = "Solicitar", Location = new Point(234, 272) };
            Button cancelar = new Button { Text = "Cancelar", Location = new Point(315, 272), DialogResult = DialogResult.Cancel };
            // Blocks OK without a firma, because getParametrosWSSAT reads the selected item's
            // properties; after the message the dialog stays open.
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
                etiqueta("Comprobantes", 111), cbTipo, etiqueta("Solicitud", 143), cbTipoSolicitud,
                etiqueta("Certificado (.cer)", 175), txtCer, examinar(txtCer, "Certificado (*.cer)|*.cer", 171),
                etiqueta("Llave (.key)", 207), txtKey, examinar(txtKey, "Llave privada (*.key)|*.key", 203),
                etiqueta("Contraseña", 239), txtPassword, cargar, solicitar, cancelar });
            // Enter runs Solicitar with its check; Escape closes with Cancel.
            AcceptButton = solicitar;
            CancelButton = cancelar;
            Text = "Nueva solicitud de descarga masiva";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(404, 308);
            // Passing null selects a firma whose RFC is null if there is one, otherwise the first
            // stored firma.
            listarFirmas(null);
        }

        /// <summary>Fills the combo with the stored e.firmas and selects the one of the RFC given (else the first).</summary>
        private void listarFirmas(string rfc)
        {
            // Clearing first keeps a reload after Cargar from listing a firma twice.
            cbFirma.Items.Clear();
            // A null result from getAll is treated as no firmas, leaving the combo empty and
            // Solicitar refusing.
            foreach (EmpresaFIELModel firma in new FirmaService(_connection, Startup.Configuracion).getAll() ?? Enumerable.Empty<EmpresaFIELModel>())
            {
                cbFirma.Items.Add(firma);
                // If several firmas match, the last match stays selected.
                if (firma.RFC == rfc)
                    cbFirma.SelectedItem = firma;
            }
            if (cbFirma.SelectedItem == null && cbFirma.Items.Count > 0)
                cbFirma.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the e.firma of the chosen files (the password goes to EFirma encrypted) and stores it,
        /// replacing a stored one of the same RFC; the company name comes from the certificate's subject.
        /// </summary>
        private void cargarFirma()
        {
            try
            {
                // The password is encrypted with EncryptAESHelp before EFirma receives it, and
                // load returns the model that is stored below.
                EmpresaFIELModel firma = new EFirma(txtCer.Text, txtKey.Text, EncryptAESHelp.EncryptKey(txtPassword.Text), Startup.Configuracion.Storage.PathCertificadoPFX).load();
                // Reads the .cer again for the subject's simple name (false asks for the subject,
                // not the issuer); a file that is not a certificate throws here and the catch
                // shows it.
                firma.RazonSocial = new X509Certificate2(txtCer.Text).GetNameInfo(X509NameType.SimpleName, false);
                FirmaService servicio = new FirmaService(_connection, Startup.Configuracion);
                // Delete then add keeps one stored firma per RFC, so loading a renewed e.firma
                // replaces the old one.
                if (servicio.isExiste(firma.RFC))
                    servicio.delete(firma.RFC);
                servicio.add(firma);
                listarFirmas(firma.RFC);
            }
            catch (Exception ex)
            {
                // Any exception from loading, reading the certificate or storing is shown as a
                // message, and the form stays open.
                MessageBox.Show(ex.Message);
            }
        }

        private static Button examinar(TextBox destino, string filtro, int y)
        {
            // y is the top of the button, a few pixels above its label so it lines up with the
            // text box beside it.
            Button boton = new Button { Text = "...", Location = new Point(360, y), Width = 30 };
            boton.Click += (sender, e) =>
            {
                using (OpenFileDialog archivo = new OpenFileDialog { Filter = filtro })
                {
                    if (archivo.ShowDialog() == DialogResult.OK)
                        destino.Text = archivo.FileName;
                }
            };
            return boton;
        }

        public ParametrosBusquedaWSSAT getParametrosWSSAT()
        {
            EmpresaFIELModel firma = (EmpresaFIELModel)cbFirma.SelectedItem;
            DateTime inicio = dtFechaInicial.Value.Date;
            // Moves the final date to its last second: a final day D gives D at 23:59:59, so the
            // whole day is in the range, while the start stays at midnight.
            DateTime fin = dtFechaFinal.Value.Date.AddDays(1).AddSeconds(-1);
            // Both dates go out as text with a literal T between date and time and also as
            // DateTime values; RFC falls back to RFCEmpresa when the model's RFC is null.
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
