/*
 * A borderless login dialog that checks a user name (RFC or e-mail) and password, signs in,
 * records whether the licence is prepaid or postpaid, and takes or gives back one installation
 * seat for the token of the stored authentication. button1_Click drives this in order: validar,
 * then the login service, then saving the configuration, then the seat call, then the expiry
 * notices from notificarVencimiento. On failure, the notice shown depends on the text of the
 * exception message, and the seat may be released and stored authentication deleted. The
 * configuracion object and the TOKEN field outlive a single click: TOKEN carries over between
 * attempts and is passed to the server settings dialog. The dialog result tells the caller what
 * happened: OK after a successful sign-in, Yes after a failed one, and Cancel after the close
 * button.
 */
using Bunifu.Framework.UI;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.DrariVex;
using Common.src.Model.Configuraciones;
using Common.src.Model.Loggin;
using Common.src.Utilerias;
using TalleVex.Properties;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias;
using TalleVex.src.Utilerias.Worker;
using FluentValidation;
using Microsoft.Extensions.Configuration;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Servicio.DrariVex;
using Negocio.src.Validaciones;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Negocio;

namespace TalleVex.src.Formularios.Loggin
{
	/// <summary>
	/// Borderless login dialog that validates credentials, logs in, sets the licence type and takes
	/// or releases one installation seat.
	/// </summary>
	public class FormLogginCSNuevo : Form
	{
		private readonly ILoginService _loginAuthService;

		private readonly IDbConnection connection;

		private IConsumosAuthService _consumosAuthService;

		private IAutenticacionService _autenticacionService;

		private readonly Form1 _form1;

		internal Panel Panel2;

		internal LinkLabel LinkLabelOlvidemicontrasiena;

		internal Button btnVerPass;

		private Button button1;

		private Label label4;

		private Label label3;

		private Label label2;

		internal Panel Panel1;

		private Label label9;

		private Label label12;

		private Button button2;

		private Label label5;

		private BunifuImageButton bunifuImageButton1;

		private BunifuElipse bunifuElipse1;

		internal Button button3;

		private Button button4;

		private BunifuDragControl bunifuDragControl1;

		private BunifuDragControl bunifuDragControl2;

		private Guna.UI.WinForms.GunaTextBox txtRFC;

		private Guna.UI.WinForms.GunaTextBox txtPassword2;

		internal LinkLabel linkLabel1;

		private BunifuImageButton bunifuImageButton2;

		/// <summary>
		/// Tracks whether the password box is masked; starts true to match the masking set in
		/// InitializeComponent, and btnVerPass_Click flips it.
		/// </summary>
		private bool isPassword = true;

		/// <summary>
		/// Text the RFC Leave handlers put back into txtRFC when the user leaves it blank.
		/// </summary>
		private string field_RFC = "";

		/// <summary>
		/// When true, a successful login gives a seat back instead of consuming one.
		/// </summary>
		public bool _isCambiarCuenta = false;

		/// <summary>
		/// Set to true only in the account-change branch of button1_Click; nothing in this class
		/// resets it.
		/// </summary>
		public bool _isReiniciar = false;

		/// <summary>
		/// Its Extras.TipoLicenciamiento is written by button1_Click, and is read back by the seat
		/// calls and by notificarVencimiento.
		/// </summary>
		private Configuracion configuracion = Startup.Configuracion;

		/// <summary>
		/// Null until a login attempt finds stored authentication; after that it keeps its value
		/// for later attempts and for button4_Click.
		/// </summary>
		private string TOKEN;

		private IContainer components = null;

		/// <summary>
		/// Only the login service can be supplied from outside; the seat and authentication
		/// services are always built here, the latter on the given connection.
		/// </summary>
		public FormLogginCSNuevo(IDbConnection connection, Form1 form1, bool isCambiarCuenta = false, ILoginService loginAuthService = null)
		{
			InitializeComponent();
			this.connection = connection;
			_isCambiarCuenta = isCambiarCuenta;
			_form1 = form1;
			_consumosAuthService = new Negocio.src.Servicio.DrariVex.ConsumosAuthService(null, null);
			_autenticacionService=new Negocio.src.Servicio.DrariVex.AutenticacionService(connection, configuracion, null);
			// Without an injected service the default login service is built on the same
			// connection and configuration.
			ILoginService loginAuthService2 = loginAuthService ?? new Negocio.src.Servicio.Auth.LoginIService(connection, configuracion, null, null,null);
			_loginAuthService = loginAuthService2;
		}

		private void FormLogginCSNuevo_Load(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Opens the sign-up dialog; its result is not read.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
		{
			try
			{
				// The window hides while the sign-up dialog is modal and is shown again even when
				// that dialog throws.
				Visible = false;
				RegistroWebForm registroWebForm = new RegistroWebForm(connection, _form1);
				registroWebForm.ShowDialog();
				Visible = true;
            }
			catch (Exception ex)
			{
				Visible = true;
				FormNotificacionConsultaError.confirmacionForm(ex.Message);
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// The worker is created outside the try, so the catch block can stop the wait window
			// whichever step failed.
			DoWorkerFormInfoCarga doWorkerFormInfoCarga = new DoWorkerFormInfoCarga();
			// Kept outside the try so the error log in the catch still names the user who tried.
			string usuario = "";
			try
			{
				usuario = txtRFC.Text;
				string password = txtPassword2.Text;
				CredencialesModel credencialesModel = new CredencialesModel
				{
					Usuario = usuario,
					Password = password
				};
				validar(credencialesModel);
				// The wait window starts only after validation, so invalid input goes straight to
				// the error notice.
				doWorkerFormInfoCarga.startThread();
				doWorkerFormInfoCarga.Mensaje = "Verificando RFC y contraseña, esto puedo tardar unos segundos...";
				Visible = false;
				// If login throws, none of the later steps run: no licence type is saved and no
				// seat is touched.
				_loginAuthService.login(credencialesModel);
				// A user name holding an e-mail address means a prepaid licence, and anything else
				// a postpaid one. The type is saved before the seat call so both use the same
				// value.
				if (EmailUtil.buscarCorreoCadena(credencialesModel.Usuario))
				{
					configuracion.Extras.TipoLicenciamiento = TipoLicenciamiento.PREPAGO;
				}
				else
				{
					configuracion.Extras.TipoLicenciamiento = TipoLicenciamiento.POSTPAGO;
				}
				saveConfiguracion(configuracion);
				AutenticacionModel autenticacionModel = _autenticacionService.getFirst();
				// With no stored authentication no seat is taken or released, yet the login is
				// still logged and treated as successful.
				if (autenticacionModel != null)
				{
					TOKEN = autenticacionModel.Token;
					// Changing account gives back one seat under the stored token instead of
					// taking one, and sets _isReiniciar for the caller.
					if (_isCambiarCuenta)
					{
						_consumosAuthService.instalaciones(TOKEN, TipoAccionConsumo.LIBERAR_INSTALACIONES, 1, configuracion.Extras.TipoLicenciamiento);
						_isReiniciar = true;
					}
					else
					{
						_consumosAuthService.instalaciones(TOKEN, TipoAccionConsumo.CONSUMIR_INSTALACIONES, 1, configuracion.Extras.TipoLicenciamiento);
					}
				}
				LoggerService.LogInfo("Inicio de sesión exitoso - " + usuario);
				// The wait window is stopped before any expiry notice from notificarVencimiento
				// can open.
				doWorkerFormInfoCarga.stopThread();
				// TOKEN is checked rather than this attempt's authentication, so a token kept from
				// an earlier attempt also leads to the notices.
				if (TOKEN != null)
				{
					notificarVencimiento();
				}
				// The window is shown again before it closes, because button1's DialogResult of OK
				// ends the modal loop once this handler returns.
				Visible = true;
            }
			catch (Exception ex)
			{
				LoggerService.LogError( " " + usuario + " - " + ex.Message);
				// The window stays hidden while the error notices are modal; the dialog then
				// closes with Yes.
				Visible = false;
				doWorkerFormInfoCarga.stopThread();
				// These branches match fragments of the service's Spanish error text; if that
				// wording changes, the user gets the generic credential notice instead.
				if (ex.Message.Contains("Estimado usuario ya no cuenta con instalaciones"))
				{
					FormNotificacionLimiteInstalacion formNotificacionLimiteInstalacion = new FormNotificacionLimiteInstalacion();
					formNotificacionLimiteInstalacion.ShowDialog();
				}
				else if (ex.Message.Contains("tu cuenta no está activa"))
				{
					FormNotificacionVerificarCorreo formNotificacionVerificarCorreo = new FormNotificacionVerificarCorreo();
					formNotificacionVerificarCorreo.ShowDialog();
				}
				else
				{
					FormNotificacionCredencialError.confirmacionForm(ex.Message);
				}
				// The connection checks and any seat release happen only when stored
				// authentication exists.
				AutenticacionModel autenticacionModel = _autenticacionService.getFirstSinError();
				if (autenticacionModel != null)
				{
					// The first connection check is made once and reused below, while the DrariVex
					// check is called again in each condition.
					bool flag = VerificarConexion.IsConexionThrowNullConnection2();
					if (flag && VerificarConexion.IsConexionDrariVexThrowNullConnection2() && ex.Message.Contains("Usuario o password incorrecto"))
					{
						LoggerService.LogError("No se puede validar las credenciales del usuario parece que fueron cambiados, se tiene que ingresarlos de nuevo " + ex.Message);
                    }
					// TOKEN is a field that is only set when an earlier attempt in this window
					// reached the seat step, so a first attempt that fails never releases
					// anything.
					if (TOKEN != null)
					{
						// A failed release is only logged, so the dialog result below is still
						// set.
						try
						{
							// The seat is released and stored authentication deleted only when
							// both connection checks pass and the service reported wrong
							// credentials; with no connection the seat is kept.
							if (flag && VerificarConexion.IsConexionDrariVexThrowNullConnection2() && ex.Message.Contains("Usuario o password incorrecto"))
							{
								_consumosAuthService.liberarUnainstalacion(TOKEN, TipoAccionConsumo.LIBERAR_INSTALACIONES, configuracion.Extras.TipoLicenciamiento);
								_autenticacionService.deleteAll();
								LoggerService.LogError("No se puede validar las credenciales del usuario por eso se liberó una instalación " + ex.Message);
							}
						}
						catch (Exception ex2)
						{
							LoggerService.LogError("Error en liberar una instalación | " + ex2.Message);
						}
					}
				}
				// button1 already hands the dialog OK through its DialogResult on click; this
				// overrides it with Yes, so the caller can tell a failed attempt (validation
				// included) from a successful one while the dialog still closes.
				base.DialogResult = DialogResult.Yes;
			}
		}

		/// <summary>
		/// Notices of the licence behind the sign-in: payment pending (estatus_pago "no_pagada"),
		/// or validity ending within the days checarVencimientoUtil warns about.
		/// </summary>
		private void notificarVencimiento()
		{
			// Makes three separate service calls with the same token and licence type: validity
			// date, plan, and payment status.
			IContratacionLoginService contratacionLoginService = new ContratacionLoginService();
			TipoLicenciamiento tipoLicenciamiento = configuracion.Extras.TipoLicenciamiento;
			string fechaVigencia = contratacionLoginService.getFechaVigencia(TOKEN, tipoLicenciamiento);
			string plan = contratacionLoginService.getDetalleProducto(TOKEN, tipoLicenciamiento);
			string estatusPago = contratacionLoginService.getEstatusPago(TOKEN, tipoLicenciamiento);
			// The days remaining are worked out from fechaVigencia once and passed to whichever
			// notice is shown.
			int dias = checarVencimientoUtil.obtenerNumeroDiasRestantes(fechaVigencia);
			// An unpaid status takes priority: for example, an unpaid licence with 3 days left
			// shows only the unpaid notice, never the expiry one.
			if (estatusPago == "no_pagada")
			{
				FormNotificacionVencimientoNoPagado.formNotificacionVencimientoNopagado(dias, fechaVigencia, plan, estatusPago);
			}
			else if (checarVencimientoUtil.checarNumeroDiasVencimiento(fechaVigencia))
			{
				FormNotificacionVencimiento.formNotificacionVencimiento(dias, fechaVigencia, plan);
			}
		}

		/// <summary>
		/// Builds a new configuration service on each call and saves the object passed in.
		/// </summary>
		private static void saveConfiguracion(Configuracion configuracion)
		{
            Negocio.src.Contratos.ConfiguracionData.IConfiguracionService configuracionService = new Negocio.src.Servicio.ConfiguracionData.ConfiguracionService();
            configuracionService.save(configuracion);
        }

		/// <summary>
		/// Up to 15 characters are checked as RFC credentials; longer text goes through the e-mail
		/// validator only when it contains an address. A null user name is not checked.
		/// ValidateAndThrow throws, and button1_Click shows its message.
		/// </summary>
		private void validar(CredencialesModel credencialesModel)
		{
			string text = "";
			text = credencialesModel.Usuario;
			if (text != null)
			{
				// The boundary is strict: a 15-character RFC goes to CredencialesModelValidator,
				// while a 16-character name for which EmailUtil.buscarCorreoCadena is false
				// reaches the login service unchecked.
				if (text.Length > 15)
				{
					if (EmailUtil.buscarCorreoCadena(credencialesModel.Usuario))
					{
						CredencialesEmailModelValidator credencialesEmailModelValidator = new CredencialesEmailModelValidator();
						credencialesEmailModelValidator.ValidateAndThrow(credencialesModel);
					}
				}
				else
				{
					CredencialesModelValidator credencialesModelValidator = new CredencialesModelValidator();
					credencialesModelValidator.ValidateAndThrow(credencialesModel);
				}
			}
		}

		/// <summary>
		/// An exception from the recovery dialog is swallowed with no notice; in every case the
		/// window is visible again afterwards.
		/// </summary>
		private void LinkLabelOlvidemicontrasiena_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Visible = false;
			try
			{
				FormRecuperarContra formRecuperarContra = new FormRecuperarContra();
				formRecuperarContra.ShowDialog();
			}
			catch (Exception)
			{
				Visible = true;
			}
			Visible = true;
		}

		/// <summary>
		/// Toggles masking on every click; the image on the button does not change.
		/// </summary>
		private void btnVerPass_Click(object sender, EventArgs e)
		{
			if (isPassword)
			{
				txtPassword2.UseSystemPasswordChar = false;
				// UseSystemPasswordChar takes precedence over PasswordChar, so both have to
				// change; '\0' shows the text in clear.
				txtPassword2.PasswordChar = '\0';
				isPassword = false;
			}
			else
			{
				txtPassword2.UseSystemPasswordChar = true;
				txtPassword2.PasswordChar = '●';
				isPassword = true;
			}
		}

		/// <summary>
		/// Upper-cases whatever text remains, including field_RFC when it was just restored.
		/// </summary>
		private void txtRFC_Leave(object sender, EventArgs e)
		{
			if (txtRFC.Text.Trim() == "")
			{
				txtRFC.Text = field_RFC;
				txtRFC.ForeColor = Color.Gray;
			}
			txtRFC.Text = txtRFC.Text.ToUpper();
		}

		private void txtPassword_OnValueChanged(object sender, EventArgs e)
		{
		}

		private void FormLogginCSNuevo_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void FormLogginCSNuevo_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void label9_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Closing a modal form without a DialogResult leaves it as Cancel, so the caller can tell
		/// this apart from OK and Yes.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// TOKEN may still be null here if no login attempt has reached stored authentication.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			try
			{
				FormConfiguracion formConfiguracion = new FormConfiguracion(connection, TOKEN, _form1, null);
				DialogResult dialogResult = formConfiguracion.ShowDialog();
			}
			catch (Exception ex)
			{
				string text = "Error en listado de configuraciones | " + ex.Message;
				LoggerService.LogError(text);
				FormNotificacionConsultaError.confirmacionForm(text);
			}
		}

		private void Panel2_Paint(object sender, PaintEventArgs e)
		{
		}

		private void txtRFC_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// A blank entry gets field_RFC back in gray; on leaving, the text is always upper-cased,
		/// an e-mail address included.
		/// </summary>
		private void txtRFC_Leave_1(object sender, EventArgs e)
		{
			if (txtRFC.Text.Trim() == "")
			{
				txtRFC.Text = field_RFC;
				txtRFC.ForeColor = Color.Gray;
			}
			txtRFC.Text = txtRFC.Text.ToUpper();
		}

		/// <summary>
		/// Opens the same WhatsApp support link as linkLabel2_LinkClicked.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ProcessLinkRedesSociales.proccessStartWhatsappCS();
		}

		private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ProcessLinkRedesSociales.proccessStartWhatsappCS();
		}

		/// <summary>
		/// Disposes the designer container, which owns the ellipse and drag components created with
		/// it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the login panel docked right and the image panel docked left. The
		/// setting that matters to the logic is button1.DialogResult = OK, which closes the dialog
		/// after the login click.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLogginCSNuevo));
			Panel2 = new Panel();
			txtRFC = new Guna.UI.WinForms.GunaTextBox();
			txtPassword2 = new Guna.UI.WinForms.GunaTextBox();
			LinkLabelOlvidemicontrasiena = new LinkLabel();
			button1 = new Button();
			label4 = new Label();
			label3 = new Label();
			label2 = new Label();
			bunifuElipse1 = new BunifuElipse(components);
			Panel1 = new Panel();
			linkLabel1 = new LinkLabel();
			label9 = new Label();
			label12 = new Label();
			button2 = new Button();
			label5 = new Label();
			bunifuDragControl1 = new BunifuDragControl(components);
			bunifuDragControl2 = new BunifuDragControl(components);
			button3 = new Button();
			button4 = new Button();
			btnVerPass = new Button();
			bunifuImageButton2 = new BunifuImageButton();
			bunifuImageButton1 = new BunifuImageButton();
			Panel2.SuspendLayout();
			Panel1.SuspendLayout();
			((ISupportInitialize)bunifuImageButton2).BeginInit();
			((ISupportInitialize)bunifuImageButton1).BeginInit();
			SuspendLayout();
			// 
			// Panel2
			// 
			Panel2.BackColor = Color.WhiteSmoke;
			Panel2.Controls.Add(txtRFC);
			Panel2.Controls.Add(linkLabel1);
			Panel2.Controls.Add(label5);
			Panel2.Controls.Add(txtPassword2);
			Panel2.Controls.Add(button3);
			Panel2.Controls.Add(button4);
			Panel2.Controls.Add(LinkLabelOlvidemicontrasiena);
			Panel2.Controls.Add(button2);
			Panel2.Controls.Add(btnVerPass);
			Panel2.Controls.Add(button1);
			Panel2.Controls.Add(label4);
			Panel2.Controls.Add(label3);
			Panel2.Controls.Add(label2);
			Panel2.Dock = DockStyle.Right;
			Panel2.Location = new Point(371, 0);
			Panel2.Name = "Panel2";
			Panel2.Size = new Size(415, 416);
			Panel2.TabIndex = 5;
			Panel2.Paint += new PaintEventHandler(Panel2_Paint);
			// 
			// txtRFC
			// 
			txtRFC.BackColor = Color.Transparent;
			txtRFC.BaseColor = Color.White;
			txtRFC.BorderColor = Color.Silver;
			txtRFC.BorderSize = 1;
			txtRFC.Cursor = Cursors.IBeam;
			txtRFC.FocusedBaseColor = Color.White;
			txtRFC.FocusedBorderColor = Color.FromArgb(1, 135, 210);
			txtRFC.FocusedForeColor = SystemColors.ControlText;
			txtRFC.Font = new Font("Calibri", 12f);
			txtRFC.Location = new Point(38, 151);
			txtRFC.Name = "txtRFC";
			txtRFC.PasswordChar = '\0';
			txtRFC.Radius = 10;
			txtRFC.Size = new Size(335, 30);
			txtRFC.TabIndex = 1;
			txtRFC.TextChanged += new EventHandler(txtRFC_TextChanged);
			txtRFC.Leave += new EventHandler(txtRFC_Leave_1);
			// 
			// txtPassword2
			// 
			txtPassword2.BackColor = Color.Transparent;
			txtPassword2.BaseColor = Color.White;
			txtPassword2.BorderColor = Color.Silver;
			txtPassword2.BorderSize = 1;
			txtPassword2.Cursor = Cursors.IBeam;
			txtPassword2.FocusedBaseColor = Color.White;
			txtPassword2.FocusedBorderColor = Color.FromArgb(1, 135, 210);
			txtPassword2.FocusedForeColor = SystemColors.ControlText;
			txtPassword2.Font = new Font("Calibri", 12f);
			txtPassword2.Location = new Point(38, 212);
			txtPassword2.Name = "txtPassword2";
			txtPassword2.PasswordChar = '●';
			txtPassword2.Radius = 10;
			txtPassword2.Size = new Size(335, 30);
			txtPassword2.TabIndex = 2;
			txtPassword2.UseSystemPasswordChar = true;
			// 
			// LinkLabelOlvidemicontrasiena
			// 
			LinkLabelOlvidemicontrasiena.AutoSize = true;
			LinkLabelOlvidemicontrasiena.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			LinkLabelOlvidemicontrasiena.LinkColor = Color.FromArgb(67, 157, 230);
			LinkLabelOlvidemicontrasiena.Location = new Point(39, 253);
			LinkLabelOlvidemicontrasiena.Name = "LinkLabelOlvidemicontrasiena";
			LinkLabelOlvidemicontrasiena.Size = new Size(134, 16);
			LinkLabelOlvidemicontrasiena.TabIndex = 57;
			LinkLabelOlvidemicontrasiena.TabStop = true;
			LinkLabelOlvidemicontrasiena.Text = "Olvidé mi contraseña";
			LinkLabelOlvidemicontrasiena.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelOlvidemicontrasiena_LinkClicked);
			// 
			// button1
			// 
			button1.BackColor = Color.FromArgb(2, 136, 211);
			button1.DialogResult = DialogResult.OK;
			button1.FlatStyle = FlatStyle.Flat;
			button1.Font = new Font("Century Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			button1.ForeColor = Color.White;
			button1.Location = new Point(38, 273);
			button1.Name = "button1";
			button1.Size = new Size(335, 35);
			button1.TabIndex = 3;
			button1.Text = "Entrar";
			button1.UseVisualStyleBackColor = false;
			button1.Click += new EventHandler(button1_Click);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Font = new Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label4.ForeColor = Color.Black;
			label4.Location = new Point(35, 192);
			label4.Name = "label4";
			label4.Size = new Size(87, 19);
			label4.TabIndex = 16;
			label4.Text = "Contraseña:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label3.ForeColor = Color.Black;
			label3.Location = new Point(36, 130);
			label3.Name = "label3";
			label3.Size = new Size(38, 19);
			label3.TabIndex = 14;
			label3.Text = "RFC:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new Font("Calibri", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label2.ForeColor = Color.Black;
			label2.Location = new Point(142, 95);
			label2.Name = "label2";
			label2.Size = new Size(148, 23);
			label2.TabIndex = 13;
			label2.Text = "Ingresa tus datos:";
			// 
			// bunifuElipse1
			// 
			bunifuElipse1.ElipseRadius = 15;
			bunifuElipse1.TargetControl = this;
			// 
			// Panel1
			// 
			Panel1.BackColor = Color.White;
			Panel1.Controls.Add(bunifuImageButton2);
			Panel1.Controls.Add(label12);
			Panel1.Controls.Add(label9);
			Panel1.Controls.Add(bunifuImageButton1);
			Panel1.Dock = DockStyle.Left;
			Panel1.Location = new Point(0, 0);
			Panel1.Name = "Panel1";
			Panel1.Size = new Size(371, 416);
			Panel1.TabIndex = 4;
			// 
			// linkLabel1
			// 
			linkLabel1.AutoSize = true;
			linkLabel1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			linkLabel1.ForeColor = Color.Black;
			linkLabel1.LinkColor = SystemColors.ActiveCaptionText;
			linkLabel1.Location = new Point(184, 391);
			linkLabel1.Name = "linkLabel1";
			linkLabel1.Size = new Size(189, 13);
			linkLabel1.TabIndex = 63;
			linkLabel1.TabStop = true;
			linkLabel1.Text = "¿Tienes problemas para iniciar sesión?";
			linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
			// 
			// label9
			// 
			label9.Font = new Font("Century Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			label9.ForeColor = Color.White;
			label9.Location = new Point(125, 405);
			label9.Name = "label9";
			label9.Size = new Size(368, 219);
			label9.TabIndex = 59;
			label9.Text = resources.GetString("label9.Text");
			label9.Visible = false;
			label9.Click += new EventHandler(label9_Click);
			// 
			// label12
			// 
			label12.Font = new Font("Calibri", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label12.ForeColor = Color.White;
			label12.Location = new Point(189, 390);
			label12.Name = "label12";
			label12.Size = new Size(256, 31);
			label12.TabIndex = 21;
			label12.Text = "Obtén una prueba DEMO gratis\r\n";
			label12.TextAlign = ContentAlignment.MiddleCenter;
			label12.Visible = false;
			// 
			// button2
			// 
			button2.BackColor = Color.White;
			button2.FlatStyle = FlatStyle.Flat;
			button2.Font = new Font("Century Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			button2.ForeColor = Color.FromArgb(2, 136, 211);
			button2.Location = new Point(38, 329);
			button2.Name = "button2";
			button2.Size = new Size(336, 38);
			button2.TabIndex = 4;
			button2.Text = "¡Regístrate gratis!";
			button2.UseVisualStyleBackColor = false;
			button2.Click += new EventHandler(button2_Click);
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new Font("Corbel", 32f);
			label5.ForeColor = Color.DimGray;
			label5.Location = new Point(92, 38);
			label5.Name = "label5";
			label5.Size = new Size(251, 53);
			label5.TabIndex = 18;
			label5.Text = "Iniciar sesión";
			// 
			// bunifuDragControl1
			// 
			bunifuDragControl1.Fixed = true;
			bunifuDragControl1.Horizontal = true;
			bunifuDragControl1.TargetControl = Panel2;
			bunifuDragControl1.Vertical = true;
			// 
			// bunifuDragControl2
			// 
			bunifuDragControl2.Fixed = true;
			bunifuDragControl2.Horizontal = true;
			bunifuDragControl2.TargetControl = Panel1;
			bunifuDragControl2.Vertical = true;
			// 
			// button3
			// 
			button3.FlatAppearance.BorderColor = Color.White;
			button3.FlatStyle = FlatStyle.Flat;
			button3.Image = Resources.formas_y_simbolos__2_;
			button3.Location = new Point(382, -2);
			button3.Name = "button3";
			button3.Size = new Size(34, 35);
			button3.TabIndex = 62;
			button3.UseVisualStyleBackColor = true;
			button3.Click += new EventHandler(button3_Click);
			// 
			// button4
			// 
			button4.BackColor = Color.WhiteSmoke;
			button4.FlatAppearance.BorderColor = Color.WhiteSmoke;
			button4.FlatStyle = FlatStyle.Flat;
			button4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			button4.ForeColor = Color.FromArgb(67, 157, 230);
			button4.Location = new Point(0, 385);
			button4.Name = "button4";
			button4.Size = new Size(150, 25);
			button4.TabIndex = 64;
			button4.Text = "Configurar servidor";
			button4.UseVisualStyleBackColor = false;
			button4.Click += new EventHandler(button4_Click);
			// 
			// btnVerPass
			// 
			btnVerPass.FlatAppearance.BorderColor = Color.White;
			btnVerPass.FlatStyle = FlatStyle.Flat;
			btnVerPass.Image = Resources.visible_18;
			btnVerPass.Location = new Point(372, 215);
			btnVerPass.Name = "btnVerPass";
			btnVerPass.Size = new Size(28, 26);
			btnVerPass.TabIndex = 56;
			btnVerPass.UseVisualStyleBackColor = true;
			btnVerPass.Click += new EventHandler(btnVerPass_Click);
			// 
			// bunifuImageButton2
			// 
			bunifuImageButton2.BackColor = Color.White;
			bunifuImageButton2.Image = Resources.login1;
			bunifuImageButton2.ImageActive = null;
			bunifuImageButton2.Location = new Point(4, 133);
			bunifuImageButton2.Name = "bunifuImageButton2";
			bunifuImageButton2.Size = new Size(365, 249);
			bunifuImageButton2.SizeMode = PictureBoxSizeMode.Zoom;
			bunifuImageButton2.TabIndex = 61;
			bunifuImageButton2.TabStop = false;
			bunifuImageButton2.Zoom = 10;
			// 
			// bunifuImageButton1
			// 
			bunifuImageButton1.BackColor = Color.White;
			bunifuImageButton1.Image = Resources.CSReporter;
			bunifuImageButton1.ImageActive = null;
			bunifuImageButton1.Location = new Point(1, 38);
			bunifuImageButton1.Name = "bunifuImageButton1";
			bunifuImageButton1.Size = new Size(365, 56);
			bunifuImageButton1.SizeMode = PictureBoxSizeMode.Zoom;
			bunifuImageButton1.TabIndex = 60;
			bunifuImageButton1.TabStop = false;
			bunifuImageButton1.Zoom = 10;
			// 
			// FormLogginCSNuevo
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(786, 416);
			Controls.Add(Panel2);
			Controls.Add(Panel1);
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.None;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormLogginCSNuevo";
			StartPosition = FormStartPosition.CenterScreen;
			FormClosing += new FormClosingEventHandler(FormLogginCSNuevo_FormClosing);
			FormClosed += new FormClosedEventHandler(FormLogginCSNuevo_FormClosed);
			Load += new EventHandler(FormLogginCSNuevo_Load);
			Panel2.ResumeLayout(false);
			Panel2.PerformLayout();
			Panel1.ResumeLayout(false);
			((ISupportInitialize)bunifuImageButton2).EndInit();
			((ISupportInitialize)bunifuImageButton1).EndInit();
			ResumeLayout(false);
		}
	}
}
