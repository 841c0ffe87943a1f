using Common.Enum;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.DrariVex;
using Negocio.src.Models;
using Negocio.src.Models.Auth;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.Auth.ISO;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Servicio.DrariVex;
using src.Negocio.Servicio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Impl;
using TalleVex.src.Impl.RelacionNoEncontradosLista;

namespace TalleVex.src.Formularios.Generardor_Consultas
{
    /// <summary>
    /// A CIEC download: a company registered with its CIEC, the kind of search (normal by dates,
    /// by fiscal folios, by counterpart RFCs, or by the UUID of an earlier query) and its filters.
    /// Consultar runs it through WSConsumerFactory with the company's CIEC and the contract's
    /// credentials and token from the stored sign-in, offers to retry the related folios that were not
    /// found (FormRelacionNoEncontradosListaImpl), then shows the query history beside the main window.
    /// </summary>
    public class FormConsultaCIEC : Form
    {
        private readonly IDbConnection _connection;
        private readonly Configuracion _configuracion;
        private readonly ComboBox cbEmpresa;
        private readonly ComboBox cbBusqueda;
        private readonly DateTimePicker dtFechaInicial;
        private readonly DateTimePicker dtFechaFinal;
        private readonly ComboBox cbMovimiento;
        private readonly ComboBox cbEstatus;
        private readonly ComboBox cbTipoDato;
        private readonly TextBox txtBusqueda;
        private readonly Button btConsultar;

        public FormConsultaCIEC(IDbConnection connection, Configuracion configuracion)
        {
            _connection = connection;
            _configuracion = configuracion;
            cbEmpresa = combo("cbEmpresa", 12);
            cbEmpresa.DisplayMember = "RFC";
            // In the order of TipoConfiguracionConsulta.
            cbBusqueda = combo("cbBusqueda", 44, "Búsqueda normal", "Por folio fiscal", "Por RFC", "Por UUID de consulta");
            dtFechaInicial = new DateTimePicker { Name = "dtFechaInicial", Location = new Point(130, 76), Width = 260, Value = DateTime.Today.AddMonths(-1) };
            dtFechaFinal = new DateTimePicker { Name = "dtFechaFinal", Location = new Point(130, 108), Width = 260, Value = DateTime.Today };
            // In the order of Movimiento and Status.
            cbMovimiento = combo("cbMovimiento", 140, "Emitidas", "Recibidas", "Todas");
            cbEstatus = combo("cbEstatus", 172, "Vigentes", "Cancelados", "Todos");
            cbTipoDato = combo("cbTipoDato", 204, "CFDI", "Metadata");
            txtBusqueda = new TextBox { Name = "txtBusqueda", Location = new Point(130, 236), Size = new Size(260, 80), Multiline = true, ScrollBars = ScrollBars.Vertical };
            btConsultar = new Button { Name = "btConsultar", Text = "Consultar", Location = new Point(315, 326) };
            btConsultar.Click += (sender, e) => consultar();
            Controls.AddRange(new Control[] {
                etiqueta("Empresa (RFC)", 15), cbEmpresa, etiqueta("Búsqueda", 47), cbBusqueda,
                etiqueta("Fecha inicial", 79), dtFechaInicial, etiqueta("Fecha final", 111), dtFechaFinal,
                etiqueta("Comprobantes", 143), cbMovimiento, etiqueta("Estatus", 175), cbEstatus,
                etiqueta("Tipo de dato", 207), cbTipoDato, etiqueta("Folios, RFCs o", 239),
                etiqueta("UUID de consulta", 255), etiqueta("(uno por línea)", 271), txtBusqueda, btConsultar });
            Text = "Descarga CIEC";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(404, 362);

            foreach (EmpresaDALROZOModel empresa in new EmpresaDalrozoService(connection, configuracion).getAll() ?? Enumerable.Empty<EmpresaDALROZOModel>())
            {
                cbEmpresa.Items.Add(empresa);
            }
            if (cbEmpresa.Items.Count > 0)
                cbEmpresa.SelectedIndex = 0;
        }

        private void consultar()
        {
            btConsultar.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                ConsultaParametrosCS parametros = getParametros();
                new WSConsumerFactory().consumer(parametros, _connection);
                new FormRelacionNoEncontradosListaImpl(_connection, _configuracion).ImplementacionRelacionNoEncontrados(parametros, new WSConsumerFactory());
                new HistorialConsultasForm(_connection).Show(Owner);
            }
            catch (Exception ex)
            {
                FormNotificacionConsultaError.confirmacionForm(ex.Message);
            }
            Cursor = Cursors.Default;
            btConsultar.Enabled = true;
        }

        /// <summary>
        /// The final date takes its whole day. The company's CIEC goes as stored (encrypted; the
        /// gateway client decrypts it), the contract credentials and token as the sign-in stored
        /// them. An ISO licence downloads through the ISO family, with the account's API id and key.
        /// The monitor's export setting (CUMonitor) goes on as the download's export flag, as in the e.firma download,
        /// with the logos catalogue (Catálogos › Logos) for the exported PDFs, each drawn with its issuer's logo.
        /// </summary>
        private ConsultaParametrosCS getParametros()
        {
            EmpresaDALROZOModel empresa = cbEmpresa.SelectedItem as EmpresaDALROZOModel
                ?? throw new Exception("Registre primero la empresa con su CIEC (Descargas › Empresas CIEC)");
            AutenticacionModel contratacion = new AutenticacionService(_connection, _configuracion).getFirst()
                ?? throw new Exception("No hay una sesión iniciada");
            TipoConfiguracionConsulta tipo = (TipoConfiguracionConsulta)cbBusqueda.SelectedIndex;
            List<string> valores = txtBusqueda.Lines.Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            if (tipo != TipoConfiguracionConsulta.NORMAL && valores.Count == 0)
            {
                throw new Exception("Escriba los folios, los RFCs o el UUID de consulta a buscar");
            }
            bool isISO = _configuracion.Extras.TipoLicenciamiento == TipoLicenciamiento.ISO;
            ConsultaParametrosCS parametros = new ConsultaParametrosCS(new ConsultaParametrosBuilder
            {
                SATCredenciales = new Credenciales { Usuario = new RFC(empresa.RFC), Password = empresa.Password },
                CSCredenciales = new Credenciales { Usuario = new RFC(contratacion.RFC), Password = contratacion.Password },
                FechaInicio = dtFechaInicial.Value.Date,
                FechaFinal = dtFechaFinal.Value.Date.AddDays(1).AddSeconds(-1),
                // Folios and an earlier query hold CFDIs of either movement: TODAS has each one's taken from its RFCs.
                Movimiento = tipo == TipoConfiguracionConsulta.FOLIO || tipo == TipoConfiguracionConsulta.UUID_Consulta ? Movimiento.TODAS : (Movimiento)cbMovimiento.SelectedIndex,
                Status = (Status)cbEstatus.SelectedIndex,
                IsMetadata = cbTipoDato.SelectedIndex == 1,
                TipoDatoConsulta = cbTipoDato.Text,
                TipoConfiguracionConsulta = tipo,
                Folios = tipo == TipoConfiguracionConsulta.FOLIO ? valores : null,
                BusquedaRFCs = tipo == TipoConfiguracionConsulta.RFC ? valores : null,
                UUIDConsulta = tipo == TipoConfiguracionConsulta.UUID_Consulta ? valores[0] : null,
                TipoDescargaWS = isISO ? TipoDescargaWS.WS_ISO : TipoDescargaWS.WS_Gateway_CS,
                IsExportacionMasiva = _configuracion.Monitor.IsExportacion == "true",
                Configuracion = _configuracion,
                TOKEN = contratacion.Token,
            });
            parametros.Logos = new LogoService(_connection, _configuracion).getAll();
            if (isISO)
            {
                KeyISOService keyISOService = new KeyISOService(_connection, _configuracion);
                keyISOService.solicitar();
                parametros.DataID = keyISOService.getId();
                parametros.DataKey = keyISOService.getKey();
            }
            return parametros;
        }

        private static ComboBox combo(string nombre, int y, params object[] opciones)
        {
            ComboBox combo = new ComboBox { Name = nombre, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, y), Width = 260 };
            combo.Items.AddRange(opciones);
            if (opciones.Length > 0)
                combo.SelectedIndex = 0;
            return combo;
        }

        private static Label etiqueta(string texto, int y)
        {
            return new Label { Text = texto, Location = new Point(12, y), AutoSize = true };
        }
    }
}
