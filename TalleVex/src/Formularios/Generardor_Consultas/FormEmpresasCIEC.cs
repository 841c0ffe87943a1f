using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using FluentValidation;
using Negocio.src.Servicio.Empresas_;
using Negocio.src.Servicio.WS_CS.Consulta;
using Negocio.src.Validators;
using src.Negocio.Servicio;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Impl.Forms.ListViewItemProcesar.EmpresasCS;

namespace TalleVex.src.Formularios.Generardor_Consultas
{
    /// <summary>
    /// Companies whose CFDIs are downloaded with their CIEC: the registered companies (ListViewEmpresa)
    /// and the registration of a new one. Registrar validates the fields (EmpresaCIECValidator), has the
    /// download service check the RFC and CIEC (WSCSAutenticarService), then stores the company with its
    /// CIEC (EmpresaDalrozoService, read by the CIEC download, the query history and the SAT documents)
    /// and in the companies catalogue with the CIEC credential (EmpresasService).
    /// </summary>
    public class FormEmpresasCIEC : Form
    {
        private readonly Configuracion _configuracion;
        private readonly EmpresaDalrozoService _empresaDalrozoService;
        private readonly EmpresasService _empresasService;
        private readonly TextBox txtRFC;
        private readonly TextBox txtRazonSocial;
        private readonly TextBox txtPassword;
        private readonly TextBox txtRepetirPassword;
        private readonly Button btRegistrar;
        private readonly ListView lwEmpresas;

        public FormEmpresasCIEC(IDbConnection connection, Configuracion configuracion)
        {
            _configuracion = configuracion;
            _empresaDalrozoService = new EmpresaDalrozoService(connection, configuracion);
            _empresasService = new EmpresasService(connection, configuracion);

            txtRFC = new TextBox { Name = "txtRFC", Location = new Point(130, 12), Width = 220, CharacterCasing = CharacterCasing.Upper };
            txtRazonSocial = new TextBox { Name = "txtRazonSocial", Location = new Point(130, 44), Width = 220 };
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(130, 76), Width = 220, PasswordChar = '*' };
            txtRepetirPassword = new TextBox { Name = "txtRepetirPassword", Location = new Point(130, 108), Width = 220, PasswordChar = '*' };
            btRegistrar = new Button { Name = "btRegistrar", Text = "Registrar", Location = new Point(275, 140) };
            btRegistrar.Click += btRegistrar_Click;
            lwEmpresas = new ListView
            {
                Name = "lwEmpresas", View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true,
                Location = new Point(12, 176), Size = new Size(560, 200),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            // ListViewEmpresa leaves the item's own text empty and adds number, RFC, name, credential and date.
            lwEmpresas.Columns.Add("", 0);
            lwEmpresas.Columns.Add("N°", 40);
            lwEmpresas.Columns.Add("RFC", 120);
            lwEmpresas.Columns.Add("Razón social", 180);
            lwEmpresas.Columns.Add("Credencial", 80);
            lwEmpresas.Columns.Add("Fecha de registro", 130);
            Controls.AddRange(new Control[] {
                etiqueta("RFC", 15), txtRFC, etiqueta("Razón social", 47), txtRazonSocial,
                etiqueta("Contraseña CIEC", 79), txtPassword, etiqueta("Repetir contraseña", 111), txtRepetirPassword,
                btRegistrar, lwEmpresas });
            AcceptButton = btRegistrar;
            Text = "Empresas CIEC";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(584, 388);
            cargarEmpresas();
        }

        /// <summary>
        /// Rebuilds the whole list from the companies catalogue (EmpresasService), so a new company
        /// shows up only after its catalogue entry is added.
        /// </summary>
        private void cargarEmpresas()
        {
            new ListViewEmpresa().read(lwEmpresas, _empresasService.getAll());
        }

        private async void btRegistrar_Click(object sender, EventArgs e)
        {
            // Disabled while the async registration runs, so a second click cannot start another
            // registration of the same RFC. It is enabled again after success or error.
            btRegistrar.Enabled = false;
            try
            {
                EmpresaDALROZOModel empresa = new EmpresaDALROZOModel
                {
                    RFC = txtRFC.Text.Trim().ToUpper(),
                    RazonSocial = txtRazonSocial.Text.Trim(),
                    Password = txtPassword.Text,
                    RepetirPassword = txtRepetirPassword.Text
                };
                // A failed rule throws ValidationException before anything is looked up,
                // authenticated or stored; the catch below shows its message.
                new EmpresaCIECValidator().ValidateAndThrow(empresa);
                // Checked before authenticating, so an RFC that is already registered never
                // reaches the download service.
                if (_empresaDalrozoService.isExiste(empresa.RFC))
                {
                    throw new Exception("La empresa " + empresa.RFC + " ya está registrada");
                }
                WSCSAutenticarService autenticarService = new WSCSAutenticarService();
                // After the await the handler resumes on the UI thread, so the controls below can
                // be touched directly.
                await autenticarService.sendAsync(empresa.RFC, empresa.Password, _configuracion);
                if (!autenticarService.getIsOk())
                {
                    throw new Exception("El RFC o la contraseña CIEC de la empresa no son correctos");
                }
                // add stores the password encrypted and leaves the encrypted text in the model.
                _empresaDalrozoService.add(empresa);
                // Runs after add, so Password already holds the encrypted text that add left in
                // the model.
                _empresasService.add(new EmpresaModel { RFC = empresa.RFC, RazonSocial = empresa.RazonSocial, Password = empresa.Password, TipoCredencial = TipoCredencial.CIEC });
                // Only the passwords are cleared on success. On any error every field keeps its
                // value for correction.
                txtPassword.Clear();
                txtRepetirPassword.Clear();
                cargarEmpresas();
            }
            catch (Exception ex)
            {
                // Validation, duplicate, authentication and storage failures all end here and show
                // their message.
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
            btRegistrar.Enabled = true;
        }

        private static Label etiqueta(string texto, int y)
        {
            return new Label { Text = texto, Location = new Point(12, y), AutoSize = true };
        }
    }
}
