/*
 * Backs a payment-reception form: the constructor stores the connection and any injected services,
 * creating defaults for the ones not supplied, and starts every collection empty. The Load handler
 * captures the form size, sets the initial date and combo selections, builds the search
 * parameters, narrowing them to one UUID when the form was opened with one, and starts the
 * background worker. The find methods fill the shared related-CFDI and related-document
 * collections from the payment service, and the read methods render those same collections into
 * list views and totals, so a find call must run before the matching read call to show fresh data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.src.Model;
using Common.src.Model.Pago;
using Common.src.Utilerias;
using Common.src.Utilerias.ColorUtils;
using TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantesDocumentosRelacionados;
using TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantePago;
using Negocio.src.Servicio.Empresas_;
using Negocio;

namespace TalleVex.src.Formularios.Pagos
{
    public partial class FormRecepcionPagos : Form
    {
        /// <summary>
        /// Width and height captured once in the Load handler, before any resizing.
        /// </summary>
        private int _ancho;
        private int _alto;
        /// <summary>
        /// Paging starts on page 1 with 100 records per page: NDesdeSAT is the row offset (0) and
        /// NFilasPaginaSAT the page size (100).
        /// </summary>
        private int NPag_SAT = 1;
        private int NDesdeSAT = 0;
        private int NFilasPaginaSAT = 100;
        private int NReg_SAT = 100;

        private Common.src.Enum.TipoReportes _TipoReporte = Common.src.Enum.TipoReportes.All;

        private Common.src.Model.Parametros.ParametrosBusquedaSQL _parametros;

        private IEnumerable<ComprobantePagosModel> _comprobantesPagosModel;

        private Negocio.src.Contratos.Pagos.IComprobantePagosService _comprobantePagosService;
        private Negocio.src.Contratos.IComprobanteService _comprobanteService = null;

        private TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantesDocumentosRelacionados.IListViewComprobanteDocumentosRelacionados _listViewComprobanteDocumentosRelacionados;
        private TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobanteEgresos.IListViewComprobanteCFDIRelacionado _listViewComprobanteCFDIRelacionado;

        private IDbConnection _connection;

        private Common.src.Model.Configuraciones.Configuracion configuracion = Startup.Configuracion;

        private IEnumerable<ComprobanteCFDIRelacionadoResult> _cfdiRelacionados;

        private IEnumerable<ComprobanteDocumentoRelacionadoResult> _documentosRelacionados;

        /// <summary>
        /// These counters start at 1 and are passed as the third argument to the read call of the
        /// matching list view: payments, related documents and related CFDIs.
        /// </summary>
        private int countListadoPagos = 1;

        private int countListadoDoc = 1;

        private int countListadoRelacionados = 1;

        private string _uuid;

        private String _uuidBusqueda;

        /// <summary>
        /// Used by readImportes as the original total that the helper calculations compare the
        /// payments against.
        /// </summary>
        private double _importeIngreso = 0;

        /// <summary>
        /// Payment-state code written by readImportes; the values "1" to "4" each pick a panel
        /// colour there.
        /// </summary>
        private string _tipoComprobantePago = "";


        private IEnumerable<EmpresaModel> empresas;

        bool _isInicialPagos = false;

        Negocio.src.Contratos.Listados.ICFDITodosService _CFDITodosService;
        private Stopwatch _stopWatch = null;

        IEnumerable<ComprobantePagosModel> _comprobantesPagosTodos;
        IEnumerable<CFDITodosModel> _cfdiTodos;

        private int inMemoryRisazeTodos = 0;
        private bool primero = false;
        private bool invertirTodos = false;
        private string SqlDescAscTodos = "DESC ";
        private EmpresasService _empresasService;
        private bool isBusquedaAvanzadaListadoEmpresa;



        /// <summary>
        /// Each service parameter that is left null is replaced by a default built from the
        /// connection and Startup.Configuracion, and _CFDITodosService is always built that way.
        /// The two list-view parameters are stored as given, but readCFDIRelacionadosListView and
        /// readDocumentoRelacionadoListView replace them with new instances before use.
        /// </summary>
        public FormRecepcionPagos(IDbConnection connection, String uuid = null, Negocio.src.Contratos.Pagos.IComprobantePagosService comprobantePagosService = null, TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantesDocumentosRelacionados.IListViewComprobanteDocumentosRelacionados listViewComprobanteDocumentosRelacionados = null, TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobanteEgresos.IListViewComprobanteCFDIRelacionado listViewComprobanteCFDIRelacionado = null, Negocio.src.Contratos.IComprobanteService comprobanteService = null)
        {
            InitializeComponent();

            _connection = connection;
            _uuidBusqueda = uuid;

            

            _comprobantePagosService = comprobantePagosService ?? new Negocio.src.Servicio.CFDI.PagoService.ComprobantePagosService(connection, configuracion);
            _CFDITodosService = new Negocio.src.Servicio.CFDITodosService(_connection, configuracion);
            _comprobanteService = comprobanteService ?? new Negocio.Servicio.ComprobanteService(connection, configuracion);
            _listViewComprobanteCFDIRelacionado = listViewComprobanteCFDIRelacionado;
            _listViewComprobanteDocumentosRelacionados = listViewComprobanteDocumentosRelacionados;
            // Empty collections let readImportes and the read methods run, with zero totals and
            // empty lists, before any search has filled them.
            _comprobantesPagosModel = new List<ComprobantePagosModel>();
            _cfdiRelacionados = new List<ComprobanteCFDIRelacionadoResult>();
            _documentosRelacionados = new List<ComprobanteDocumentoRelacionadoResult>();
            _empresasService = new EmpresasService(connection, configuracion);
            _cfdiTodos = new List<CFDITodosModel>();
            _comprobantesPagosTodos = new List<ComprobantePagosModel>();
        }

        private void FormRecepcionPagos_Load(object sender, EventArgs e)
        {
            this._ancho = this.Width;
            this._alto = this.Height;

            cbEstadoPago.Select();
            dtFechaInicial.Value = DateTime.Now.Date;
            loadMeses();
            // _parametros is created only here, so findUUIDDocumentoRelacionado, which reads
            // _parametros.isFechaPago, needs this handler to have run first.
            _parametros = new Common.src.Model.Parametros.ParametrosBusquedaSQL();
            // When a UUID was passed to the constructor, advanced search and every text filter are
            // cleared so the only filter is that UUID, and paging restarts at page 1, offset 0.
            if (_uuidBusqueda != null)
            {

                _parametros.BusquedaAvanzada = null;

                _parametros.RFCEmisorRazonSocial = "";
                _parametros.RFCReceptorRazonSocial = "";
                _parametros.RFC_Emisor = "";
                _parametros.RFC_Receptor = "";
                _parametros.UUID = _uuidBusqueda;
                _parametros.Folio = "";
                _parametros.TipoComprobantePago = "";
                // isFecha is forced to false only when the emission-date checkbox is unchecked;
                // when it is checked, the value set by the ParametrosBusquedaSQL constructor is
                // kept.
                if (!CheckBoxFechaEmision_SAT.Checked)
                {
                    _parametros.isFecha = false;
                }
                
                NPag_SAT = 1;
                NDesdeSAT = 0;
            }

            _isInicialPagos = true;
            cbTipoTodos.SelectedItem = "Todos";
            cbMesTodos.SelectedItem = "Todos";
            _isInicialPagos = false;

            // RunWorkerAsync throws InvalidOperationException while the worker is still running,
            // so a second start is skipped.
            if (!bwComprobantePagos.IsBusy)
            {
                bwComprobantePagos.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Only clears the comprobantes list; the catch rethrows the exception unchanged.
        /// </summary>
        public void loadPagos()
        {
            try
            {
                clearLWComprobantes();

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Loads every company asynchronously into the empresas field.
        /// </summary>
        private async Task findAllEmpresasAsync()
        {
            this.empresas = await _empresasService.getAllAsync();
        }


        /// <summary>
        /// A new ListVieComprobantePagos is created on each call to render _comprobantesPagosModel
        /// into LwComprobantes33.
        /// </summary>
        public void readComprobantesPagosListViewAsync()
        {
            TalleVex.src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobantePago.IListVieComprobantePagos _listVieComprobantePago = new ListVieComprobantePagos();
            _listVieComprobantePago.read(LwComprobantes33, _comprobantesPagosModel, countListadoPagos);
        }

        public void readCFDIRelacionadosListView() {

            // Any instance injected through the constructor is replaced here on every call.
            _listViewComprobanteCFDIRelacionado = new src.Impl.ListViewForms.ListViewItemProcesar.Pagos.ComprobanteEgresos.ListViewComprobanteCFDIRelacionado();
            _listViewComprobanteCFDIRelacionado.read(LwCFDIRelacionados, _cfdiRelacionados, countListadoRelacionados);
        }

        /// <summary>
        /// Sums the Total of related CFDIs and the ImportePagado of related documents, asks
        /// ComprobantesPagosHelper for the payment-state code and the estimated remaining amount,
        /// then fills the amount text boxes, the state label and the panel colours.
        /// </summary>
        public void readImportes()
        {
            double _montoCFDIRelacionado = 0.00;
            double _montoTotalPagado = 0.00;
            double _montoTotalOrigen = 0.00;
            double _montoPagar = 0.00;
            double _importePagar = 0.0;

            foreach (ComprobanteCFDIRelacionadoResult comprobante in _cfdiRelacionados)
            {
                // Status is compared in lower case, so "Vigente" and "" are counted and any other
                // status is skipped. For example, with CFDIs of 100 (Vigente) and 50 (Cancelado),
                // the related total is 100.
                if (comprobante.Status.ToLower() == "vigente" || comprobante.Status.ToLower() == "")
                {
                    _montoCFDIRelacionado += comprobante.Total;
                }
            }
            foreach (ComprobanteDocumentoRelacionadoResult comprobante in _documentosRelacionados)
            {
                if (comprobante.Status.ToLower() == "vigente" || comprobante.Status.ToLower() == "")
                {
                    _montoTotalPagado += comprobante.ImportePagado;
                }
            }

            _montoTotalOrigen = _importeIngreso;
            _tipoComprobantePago = ComprobantesPagosHelper.calcularTipoComprobantePago(_montoTotalOrigen, _documentosRelacionados, _cfdiRelacionados, this.configuracion);
            // The signed estimate is shown in txtMontoPagar, while its absolute value,
            // _importePagar, only decides whether the interval label is shown.
            _montoPagar = ComprobantesPagosHelper.calcularDocumentosYCFIRelacionadosMontoEstimado(_montoTotalOrigen, _documentosRelacionados, _cfdiRelacionados);
                 
            _importePagar = 0.0;
            // The setting is compared as the string "true". When the setting is on with an
            // Intervalo of 1, an estimate of -0.50 gives an absolute value of 0.5, which is at
            // most 1 and not zero, so the label shows "Se aplicó el intervalo $ 1". An estimate of
            // exactly 0 hides the label and clears its text.
            if (configuracion.SettingsPagos.isConfiguracion == "true")
            {
                _importePagar = Math.Abs(_montoPagar);

                double Intervalo = Convert.ToDouble(configuracion.SettingsPagos.Intervalo);

                if (_importePagar <=  Intervalo)
                {
                    if (_importePagar != 0)
                    {
                        lbIntervalo.Visible = true;
                        lbIntervalo.Text = $"Se aplicó el intervalo $ {Intervalo}";

                    }
                    else
                    {
                        lbIntervalo.Visible = false;
                        lbIntervalo.Text = $"";
                    }
                }
                else
                {
                    lbIntervalo.Visible = false;
                }
                
            }
            else
            {
                lbIntervalo.Visible = false;
                _importePagar = Math.Abs(_montoPagar);
            }


            // Every amount is formatted as currency using the number format from numerFormatMX.
            txtMontoTotalOrigen.Text = _montoTotalOrigen.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX());
            txtMontoTotalPagado.Text = _montoTotalPagado.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX());
            txtCFDIRelacionado.Text = _montoCFDIRelacionado.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX());
            txtMontoPagar.Text = _montoPagar.ToString("C", Common.src.Utilerias.NumerFormatCulture.numerFormatMX());
            txtInfoPago.Text = Common.src.Enum.TipoComprobantePagoParse.ParseTipoComprobanteNumeroToString(_tipoComprobantePago);
            txtInfoPago.ForeColor = Common.src.Enum.TipoComprobantePagoParse.selectTipoComprobantePagoNumerColor(_tipoComprobantePago);

            // Any code other than "1" to "4" leaves both panels with the colour they already had.
            if (_tipoComprobantePago == "2") //PARCIALMENTE PAGADO
            {
                panel16.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_PARCIALMENTE_PAGADO;
                panel17.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_PARCIALMENTE_PAGADO;
            }
            else if (_tipoComprobantePago == "1") //SIN PAGOS
            {
                panel16.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_SIN_PAGOS;
                panel17.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_SIN_PAGOS;

            }
            else if (_tipoComprobantePago == "3") //PAGADO
            {
                panel16.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_PAGADO;
                panel17.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_PAGADO;

            }
            else if (_tipoComprobantePago == "4") //EXCEDENTE_PAGO
            {
                panel16.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_EXCEDENTE_PAGO;
                panel17.BackColor = ColorXFromUtil.XLCOLOR_PAGOS_EXCEDENTE_PAGO;

            }
        }

        /// <summary>
        /// A new instance is created on each call to render _documentosRelacionados into LwPagos.
        /// </summary>
        public void readDocumentoRelacionadoListView()
        {
            _listViewComprobanteDocumentosRelacionados = new ListViewComprobanteDocumentosRelacionados();
            _listViewComprobanteDocumentosRelacionados.read(LwPagos, _documentosRelacionados, countListadoDoc);
        }
        public void findUUIDCFDIRelacionado(string uuid)
        {
            _cfdiRelacionados = _comprobantePagosService.FindUUIDCFDIRelacionadoComprobante(uuid);
            // With more than one row, only the first row for each UUIDComprobante is kept, in the
            // order the service returned them. For example, rows for A, A and B become A and B.
            if (_cfdiRelacionados.Count() > 1)
            {
                _cfdiRelacionados = _cfdiRelacionados.GroupBy(item => item.UUIDComprobante)
                .Select(group => group.First()).ToList();
            }

        }

        public void findUUIDDocumentoRelacionado(string uuid)
        {
            _documentosRelacionados = _comprobantePagosService.FindUUIDDocumentoRelacionadoComprobante(uuid);
            // The date filter covers whole days and includes both ends. With FechaPagoDesde on the
            // 5th and FechaPagoHasta on the 7th, a payment at 18:30 on the 7th is kept and one at
            // 00:00 on the 8th is dropped.
            if (_parametros.isFechaPago)
            {
                _documentosRelacionados = _documentosRelacionados.Where(x =>
                      x.FechaPago >= _parametros.FechaPagoDesde.Date.AddHours(0).AddMinutes(0).AddSeconds(0)
                      &&
                      x.FechaPago <= _parametros.FechaPagoHasta.Date.AddHours(23).AddMinutes(59).AddSeconds(59)
                    );
            }

            // Where is lazy, so Count() runs the filter here. Only the de-duplication branch turns
            // the result into a List; with one row or none, the lazy query stays in the field and
            // runs again on each later enumeration.
            if (_documentosRelacionados.Count() > 1)
            {
                _documentosRelacionados = _documentosRelacionados.GroupBy(item => item.UUIDComprobante)
                .Select(group => group.First()).ToList();
            }
        }
    }
}
