/*
 * Lets the user build a custom report layout by moving column names from per-level source list
 * boxes (invoice, concept, payroll, payments, related CFDI) into listBoxSeleccionadas, ordering
 * them, and turning the result into a ParametrosBuilder. Level entries carry a "Level---> " prefix
 * in the list box and in the private lists, while the final list handed to the builder and the
 * Excel layout uses "Level | ". The layout, the unused columns and the output folder are written
 * as comma-separated strings into the shared Startup.Configuracion and saved through
 * ConfiguracionService, and Load reads them back in a fixed order. Named layouts are stored as
 * "name:col,col" entries and reloaded through comboBoxRFC.
 */
using AccesoDatosYaml;
using Bunifu.Framework.UI;
using Common.src.ConfiguracionImpl;
using Common.src.contractos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using TalleVex.Properties;
using TalleVex.src.Formularios.View;
using Guna.UI.WinForms;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Servicio.ConfiguracionData;
using OfficeOpenXml.Style;
using Reporteador.src;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Negocio;

namespace TalleVex.src.Formularios.Reporteador
{
    public partial class ReporteadorPersonalizadoForm : Form
    {
        //variables publicas
        public string Path { get; set; }

        /// <summary>
        /// Set to the file chosen in the open-file dialog of botonImportar_Click.
        /// </summary>
        public string PathImportar { get; set; }

        /// <summary>
        /// Folder picked in botonExportar_Click; the same value goes into
        /// ReportePersonalizadoExcel.PathExportar, which creteHeaders prefers over txtPath.
        /// </summary>
        public string PathExportar { get; set; }

        /// <summary>
        /// Seventeen comma-separated field names behind the "Pago e Impuestos" group. Moving the
        /// group right splits this string and adds one entry per field, e.g. "Pagos---&gt; Pago
        /// FechaPago". Moving any of those fields back collapses them into the single group name
        /// again.
        /// </summary>
        String PAGOS_PAGO = "FechaPago,FormaDePagoP,MonedaP,"
                 + "TipoCambioP,Monto,NumOperacion,RfcEmisorCtaOrd,"
                 + "NomBancoOrdExt,CtaOrdenante,RfcEmisorCtaBen,"
                 + "CtaBeneficiario,TipoCadPago,CertPago,CadPago,"
                 + "SelloPago,Retenciones,Traslados";
        /// <summary>
        /// True while the "Pago e Impuestos" fields are in the selection. The arrow and move-all
        /// buttons set it, and it is cleared when the group returns to listBoxPagos. guardar
        /// recomputes it, and it is passed on through addIsPagosPago.
        /// </summary>
        private bool _IS_PAGOS_PAGO = false;

        /// <summary>
        /// Eleven fields behind the "Totales" group; each becomes "Pagos---&gt; Totales
        /// &lt;field&gt;", e.g. "Pagos---&gt; Totales MontoTotalPagos".
        /// </summary>
        String PAGOS_TOTALES = "TotalRetencionesIVA,"
                 + "TotalRetencionesISR,"
                 + "TotalRetencionesIEPS,"
                 + "TotalTrasladosBaseIVA16,"
                 + "TotalTrasladosImpuestoIVA16,"
                 + "TotalTrasladosBaseIVA8,"
                 + "TotalTrasladosImpuestoIVA8,"
                 + "TotalTrasladosBaseIVA0,"
                 + "TotalTrasladosImpuestoIVA0,"
                 + "TotalTrasladosBaseIVAExento,"
                 + "MontoTotalPagos";
        /// <summary>
        /// Flag for the "Totales" group, kept the same way as _IS_PAGOS_PAGO and passed on through
        /// addIsPagosTotales.
        /// </summary>
        private bool _IS_PAGOS_TOTALES = false;

        /// <summary>
        /// Ten fields behind the "Pago DoctoRelacionado" group, added as "Pagos---&gt; Pago
        /// DoctoRelacionado &lt;field&gt;". These entries also contain "Pago ", so code that tells
        /// the groups apart checks for "DoctoRelacionado" before treating an entry as "Pago e
        /// Impuestos".
        /// </summary>
        String PAGOS_PAGO_DOCRELACIONADO = "IdDocumento,"
                 + "Serie,"
                 + "Folio,"
                 + "MonedaDR,"
                 + "EquivalenciaDR,"
                 + "NumParcialidad,"
                 + "ImpSaldoAnt,"
                 + "ImpPagado,"
                 + "ImpSaldoInsoluto,"
                 + "ObjetoImpDR";
        /// <summary>
        /// Flag for the "Pago DoctoRelacionado" group, passed on through
        /// addIsPagosPagoDocumentoRelacionado.
        /// </summary>
        private bool _IS_PAGOS_PAGO_DOCRELACIONADO = false;

        //Banderas
        public bool _IsPersonalizado = true;
        /// <summary>
        /// validarColumnas resets this flag and _IsImportadoConcepto, then sets each one when the
        /// incoming list holds an entry of that level in either prefix form, even an entry later
        /// dropped as unknown. cargarColumnasSeleccionadaImportada reads the two flags together.
        /// </summary>
        public bool _IsImportadoNomina = false;
        public bool _IsImportadoCFDRelacionados = false;
        public bool _IsImportadoPagos = false;
        public bool _IsImportadoConcepto = false;

        //Variables privadas, listas
        private List<String> _listaColumnasComprbanteSeleccionadas;
        /// <summary>
        /// Copy of listBoxSeleccionadas in display order with "---&gt;" prefixes, refreshed by
        /// getTodasColumnasFinales; guardar and the preview grid read it.
        /// </summary>
        private List<String> _listaColumnasSeleccionadas;
        /// <summary>
        /// The selection handed to the builder, the import/export dialog and creteHeaders.
        /// getTodasColumnasFinales and recargarListaColumnasGuardadas fill it in " | " form (e.g.
        /// "Concepto | Importe"). validarColumnas and comboBoxRFC_SelectedIndexChanged leave
        /// "---&gt;" entries in it, so its prefix form depends on which method filled it last.
        /// </summary>
        private List<String> _listaColumnasSeleccionadasFinal;

        /// <summary>
        /// Comma-joined list box contents captured at the start of
        /// gunaComboBox1_SelectedIndexChanged, used to see which levels are already in use.
        /// </summary>
        private String ListaStringColumnasSeleccionadas;
        /// <summary>
        /// Columns coming from the import dialog. validarColumnas rebuilds the selection from this
        /// list. When it is null or empty, validarColumnas first points it at
        /// _listaColumnasSeleccionadasFinal.
        /// </summary>
        private List<String> _listaColumnasSeleccionadasImportada;
        /// <summary>
        /// Concept columns in the "Concepto---&gt; name" form. The payments, related-CFDI and
        /// payroll lists below follow the same pattern with their own prefix, and invoice-level
        /// columns are stored bare.
        /// </summary>
        private List<String> _listaColumnasConcetposSeleccionadas;
        private List<String> _listaColumnasPagosSeleccionadas;
        private List<String> _listaColumnasCFDIRelacionadosSeleccionadas;
        private List<String> _listaColumnasNominaSeleccionadas;

        /// <summary>
        /// Saved "---&gt;" selection, read once in the constructor. The concept, payment, payroll
        /// and related-CFDI loaders test it for their own prefix. The result decides whether they
        /// start from the saved unused-columns string or from the level's full catalog string.
        /// </summary>
        private String ListaColumnasSeleccionadasReciente = "";

        /// <summary>
        /// Names listed in comboBoxRFC, taken from ListaNombresReportesPredefinidos by
        /// loadReportesPredefinidos.
        /// </summary>
        private List<string> LISTA_REPORTES_PREDEFINIDOS = new List<string>();
        /// <summary>
        /// Names of the built-in reports. A combo entry found inside any of these by substring is
        /// handled as built-in: it cannot be deleted, and it switches the column editors on or off.
        /// </summary>
        private List<string> LISTA_REPORTES_PREDEFINIDOS_STATIC = new List<string>();

        //variable privadas, objetos
        private TipoFormatoReporte _TipoFormatoReporte;
        private TipoVersion _TipoVersion;
        /// <summary>
        /// Starts as PERSONALIZADO; obtnerOtrosParametros switches it when comboBoxRFC shows one of
        /// six built-in report names.
        /// </summary>
        private TipoReportes _TipoReportes = TipoReportes.PERSONALIZADO;
        /// <summary>
        /// Stays NivelComprobante until a level is chosen in the combo or a level column is selected.
        /// </summary>
        private TipoReportePersonalizado _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobante;

        /// <summary>
        /// Shared configuration object. This form writes its layout strings, path and saved reports
        /// into ReportePersonalizadoExcel and persists the object through saveConfig.
        /// </summary>
        private Configuracion _configuracion = Startup.Configuracion;

        /// <summary>
        /// Full catalog for each level, parsed from the *Static configuration strings.
        /// validarColumnas accepts an incoming column only if its bare name is in the matching
        /// catalog. The cargar*Importar methods refill the source list boxes from these lists.
        /// </summary>
        private List<String> _listaColumnasConcetposStatic;
        private List<String> _listaColumnasPagosStatic;
        private List<String> _listaColumnasNominaStatic;
        private List<String> _listaColumnasComprobantesStatic;
        private List<String> _listaColumnasCFDIRelacionadosStatic;

        /// <summary>
        /// Bare names, with no level prefix, kept alongside the prefixed per-level lists by the
        /// arrow and remove-all buttons.
        /// </summary>
        private List<String> _listaColumnasConcetposSeleccionadasParcial;
        private List<String> _listaColumnasNominasSeleccionadasParcial;
        private List<String> _listaColumnasPagosSeleccionadasParcial;
        private List<String> _listaColumnasCFDIRelacionadosSeleccionadasParcial;

        /// <summary>
        /// Origin passed in by the caller and forwarded to the builder; obtnerOtrosParametros
        /// replaces SEARCH with SEVER.
        /// </summary>
        private TipoProcedencia _TipoProcedencia;

        /// <summary>
        /// Used and unused columns per level as saved last time, split from the configuration
        /// strings by obtenerListasColumnasUsadasAndNoUsadas. The cargarColumnas* methods compare
        /// their counts with the catalogs to decide whether to empty a source box.
        /// </summary>
        private List<String> Lista_columnasComprobantesNoUsadas = new List<string>();
        private List<String> Lista_columnasConceptosUsadas = new List<string>();
        private List<String> Lista_columnasCFDRelacionadosUsadas = new List<string>();
        private List<String> Lista_columnasPagosUsadas = new List<string>();

        private List<String> Lista_columnasComprobantesUsadas = new List<string>();
        private List<String> Lista_columnasConceptosNoUsadas = new List<string>();
        private List<String> Lista_columnasCFDIRelacionadosNoUsadas = new List<string>();
        private List<String> Lista_columnasPagosNoUsadas = new List<string>();

        private List<String> Lista_columnasNominaUsadas = new List<string>();
        private List<String> Lista_columnasCFDIRelacionadosUsadas = new List<string>();
        private List<String> Lista_columnasNominaNoUsadas = new List<string>();

        /// <summary>
        /// Only passed on to the import/export and save-name dialogs.
        /// </summary>
        private readonly System.Data.IDbConnection _connection;

        /// <summary>
        /// Parameters returned by the import/export dialog; only ListaColumnasImportadas is read
        /// from it.
        /// </summary>
        private ParametrosReportePersonalizado _parametrosPersonalizado;

        /// <summary>
        /// Name typed in GuardarReporteForm; it becomes the text before the colon in a saved
        /// "name:col,col" entry.
        /// </summary>
        private string _NOMBRE_REPORTE;

        /// <summary>
        /// Takes the report origin and a connection for the child dialogs. Every list field is
        /// created empty here, before Load fills them.
        /// </summary>
        public ReporteadorPersonalizadoForm(TipoProcedencia TipoProcedencia, System.Data.IDbConnection connection)
        {

            InitializeComponent();
            _TipoProcedencia = TipoProcedencia;
            _connection = connection;
            // Width and Height already hold the size set by InitializeComponent, so the form
            // cannot shrink below its designed size.
            MinimumSize = new System.Drawing.Size(Width, Height);
            MinimumSize = new System.Drawing.Size(Width, Height);
            _listaColumnasConcetposSeleccionadas = new List<String>();
            _listaColumnasNominaSeleccionadas = new List<String>();
            _listaColumnasCFDIRelacionadosSeleccionadas = new List<String>();
            _listaColumnasPagosSeleccionadas = new List<String>();
            _listaColumnasComprbanteSeleccionadas = new List<String>();
            _listaColumnasConcetposSeleccionadasParcial = new List<String>();
            _listaColumnasSeleccionadasFinal = new List<String>();
            _listaColumnasSeleccionadas = new List<String>();
            _listaColumnasNominasSeleccionadasParcial = new List<String>();
            _listaColumnasPagosSeleccionadasParcial = new List<String>();
            _listaColumnasComprobantesStatic = new List<String>();
            _listaColumnasConcetposStatic = new List<String>();
            _listaColumnasNominaStatic = new List<String>();
            _listaColumnasPagosStatic = new List<String>();
            _listaColumnasCFDIRelacionadosStatic = new List<String>();
            _listaColumnasCFDIRelacionadosSeleccionadasParcial = new List<String>();

            // Read before Load runs, so it reflects the layout saved by the previous session;
            // calls to guardar later in this session do not update it.
            ListaColumnasSeleccionadasReciente = _configuracion.ReportePersonalizadoExcel.ColumnasSeleccionadasTodas;
        }

        /// <summary>
        /// These getters return the live list object held in the field. Several callers invoke them
        /// without using the result, which changes nothing.
        /// </summary>
        private List<string> getColumnasNivelComprobante()
        {
            return _listaColumnasComprbanteSeleccionadas;
        }

        private List<string> getColumnasNivelConceptos()
        {
            return _listaColumnasConcetposSeleccionadas;
        }

        private List<string> getColumnasNivelCFDRelacionados()
        {
            return _listaColumnasCFDIRelacionadosSeleccionadas;
        }

        private List<string> getColumnasNivelPagos()
        {
            return _listaColumnasPagosSeleccionadas;

        }

        private List<string> getColumnasNivelNomina()
        {
            return _listaColumnasNominaSeleccionadas;
        }

        /// <summary>
        /// Rebuilds both selection snapshots from listBoxSeleccionadas in its current order and
        /// returns the " | " form. Each call allocates new lists, so a reference taken earlier
        /// keeps the old contents. Example: items "Folio" and "Concepto---&gt; Importe" give
        /// _listaColumnasSeleccionadas {"Folio", "Concepto---&gt; Importe"} and the result
        /// {"Folio", "Concepto | Importe"}.
        /// </summary>
        private List<string> getTodasColumnasFinales()
        {
            List<string> rl = new List<string>();
            _listaColumnasSeleccionadasFinal = new List<string>();
            _listaColumnasSeleccionadas = listBoxSeleccionadas.Items.Cast<String>().ToList();

            foreach (string tt in _listaColumnasSeleccionadas)
            {
                // Each Replace changes only its own prefix. An item without a prefix, such as an
                // invoice-level name, passes through unchanged.
                string tf = tt.Replace("Concepto---> ", "Concepto | ");
                tf = tf.Replace("Nómina---> ", "Nómina | ");
                tf = tf.Replace("Pagos---> ", "Pagos | ");
                tf = tf.Replace("CFDI Relacionados---> ", "CFDI Relacionados | ");
                _listaColumnasSeleccionadasFinal.Add(tf);
            }
            return _listaColumnasSeleccionadasFinal;

        }

        /// <summary>
        /// These return the bare-name lists kept by the arrow buttons.
        /// </summary>
        private List<string> getColumnasNivelConceptosParcial()
        {
            return _listaColumnasConcetposSeleccionadasParcial;
        }

        private List<string> getColumnasNivelPagososParcial()
        {
            return _listaColumnasPagosSeleccionadasParcial;
        }

        private List<string> getColumnasNivelCFDIRleacionadosParcial()
        {
            return _listaColumnasCFDIRelacionadosSeleccionadasParcial;
        }

        /// <summary>
        /// Works out the level from the selected columns and accepts both prefix forms. The checks
        /// run in a fixed order, so a mix of concept and payment columns reports NivelComprobanteConcepto.
        /// With no level prefix at all, the field keeps its previous value, which the level combo
        /// or the arrow buttons may have set.
        /// </summary>
        private TipoReportePersonalizado ObtenerTipoReportePersonalizado()
        {
            // Joining first lets one Contains call per prefix scan the whole selection.
            String columnas = String.Join(",", listBoxSeleccionadas.Items.Cast<String>().ToList());
            if (columnas.Contains("Concepto |") || columnas.Contains("Concepto---> "))
            {
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteConcepto;
            }
            else if (columnas.Contains("Pagos |") || columnas.Contains("Pagos---> "))
            {
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobantePagos;
            }
            else if (columnas.Contains("Nómina |") || columnas.Contains("Nómina---> "))
            {
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteNomina;
            }
            else if (columnas.Contains("CFDI Relacionados |") || columnas.Contains("CFDI Relacionados---> "))
            {
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteCFDIRelacionados;
            }
            return _TipoReportePersonalizado;
        }

        /// <summary>
        /// Moves the selected item of each source list box into listBoxSeleccionadas. Each source
        /// box is checked on its own, so if several have a selection they all move in one click.
        /// Invoice names move bare; the others get their level prefix. Any exception is swallowed,
        /// leaving the lists as far as they got.
        /// </summary>
        private void ButtonDerecha_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected in this box.
                if (listBoxComprobante.SelectedIndex >= 0)
                {
                    // The text is captured first because the item is removed from the source box
                    // two lines below.
                    String selecto = listBoxComprobante.Text;

                    listBoxSeleccionadas.Items.Add(listBoxComprobante.SelectedItem);
                    listBoxComprobante.Items.Remove(listBoxComprobante.SelectedItem);
                    _listaColumnasComprbanteSeleccionadas.Add(selecto);

                }

                if (listBoxConcepto.SelectedIndex >= 0)
                {
                    String selecto = listBoxConcepto.Text;

                    // The three branches below do the same steps. Each moves only names longer
                    // than three characters. A three-letter entry such as "IVA" therefore stays in
                    // the concept box on this button, while "Pasar todas las columnas" does move
                    // it.
                    if (selecto.Length > 0)
                    {
                        if (selecto == "Impuestos Traslados")
                        {
                            if (listBoxConcepto.SelectedItem.ToString().Length > 3)
                            {
                                listBoxSeleccionadas.Items.Add("Concepto---> " + listBoxConcepto.SelectedItem);
                                listBoxConcepto.Items.Remove(listBoxConcepto.SelectedItem);
                                _listaColumnasConcetposSeleccionadas.Add("Concepto---> " + selecto);
                                _listaColumnasConcetposSeleccionadasParcial.Add(selecto);
                            }

                        }
                        else if (selecto == "Impuestos Retenidos")
                        {
                            if (listBoxConcepto.SelectedItem.ToString().Length > 3)
                            {
                                listBoxSeleccionadas.Items.Add("Concepto---> " + listBoxConcepto.SelectedItem);
                                listBoxConcepto.Items.Remove(listBoxConcepto.SelectedItem);
                                _listaColumnasConcetposSeleccionadas.Add("Concepto---> " + selecto);
                                _listaColumnasConcetposSeleccionadasParcial.Add(selecto);
                            }

                        }
                        else
                        {
                            if (listBoxConcepto.SelectedItem.ToString().Length > 3)
                            {
                                listBoxSeleccionadas.Items.Add("Concepto---> " + listBoxConcepto.SelectedItem);
                                listBoxConcepto.Items.Remove(listBoxConcepto.SelectedItem);
                                _listaColumnasConcetposSeleccionadas.Add("Concepto---> " + selecto);
                                _listaColumnasConcetposSeleccionadasParcial.Add(selecto);
                            }

                        }
                    }

                    // Set even when the length check kept the item from moving.
                    _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteConcepto;

                }

                // Payroll items move without a length check, and the level switches to payroll.
                if (listBoxNomina.SelectedIndex >= 0)
                {
                    String selecto = listBoxNomina.Text;
                    listBoxSeleccionadas.Items.Add("Nómina---> " + listBoxNomina.SelectedItem);
                    listBoxNomina.Items.Remove(listBoxNomina.SelectedItem);
                    _listaColumnasNominaSeleccionadas.Add("Nómina---> " + selecto);
                    _listaColumnasNominasSeleccionadasParcial.Add(selecto);
                    _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteNomina;

                }

                // Related-CFDI items follow the same steps under their own prefix.
                if (listBoxCFDIRelacionados.SelectedIndex >= 0)
                {
                    String selecto = listBoxCFDIRelacionados.Text;
                    listBoxSeleccionadas.Items.Add("CFDI Relacionados---> " + listBoxCFDIRelacionados.SelectedItem);
                    listBoxCFDIRelacionados.Items.Remove(listBoxCFDIRelacionados.SelectedItem);
                    _listaColumnasCFDIRelacionadosSeleccionadas.Add("CFDI Relacionados---> " + selecto);
                    _listaColumnasCFDIRelacionadosSeleccionadasParcial.Add(selecto);
                    _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteCFDIRelacionados;
                }

                // Payment items are groups: "Totales", "Pago e Impuestos" and "Pago
                // DoctoRelacionado" each expand into one selected entry per field of the matching
                // constant and raise their flag. Only "Versión" moves as a single column. For the
                // groups, the payment level is read later from the "Pagos" prefix by
                // ObtenerTipoReportePersonalizado.
                if (listBoxPagos.SelectedIndex >= 0)
                {
                    String selecto = listBoxPagos.Text;

                    if (selecto == "Totales")
                    {
                        //Separar las columnas para obtenerlas por campo
                        string[] ColumnasPagos = PAGOS_TOTALES?.Split(',');
                        _IS_PAGOS_TOTALES = true;

                        foreach (var item in ColumnasPagos)
                        {

                            // Example: the first field gives "Pagos---> Totales
                            // TotalRetencionesIVA" in the selection and "Totales
                            // TotalRetencionesIVA" in the bare list.
                            listBoxSeleccionadas.Items.Add("Pagos---> " + "Totales " + item);
                            listBoxPagos.Items.Remove(listBoxPagos.SelectedItem);
                            _listaColumnasPagosSeleccionadas.Add("Pagos---> " + "Totales " + item);
                            _listaColumnasPagosSeleccionadasParcial.Add("Totales " + item);
                        }
                    }

                    if (selecto == "Pago e Impuestos")
                    {
                        //Separar las columnas para obtenerlas por campo
                        string[] ColumnasPagos = PAGOS_PAGO?.Split(',');

                        _IS_PAGOS_PAGO = true;
                        foreach (var item in ColumnasPagos)
                        {

                            // Gives entries like "Pagos---> Pago FechaPago", seventeen in all.
                            listBoxSeleccionadas.Items.Add("Pagos---> " + "Pago " + item);
                            listBoxPagos.Items.Remove(listBoxPagos.SelectedItem);
                            _listaColumnasPagosSeleccionadas.Add("Pagos---> " + "Pago " + item);

                            _listaColumnasPagosSeleccionadasParcial.Add("Pago " + item);
                        }
                    }

                    // Expands into entries like "Pagos---> Pago DoctoRelacionado IdDocumento", ten
                    // in all.
                    if (selecto == "Pago DoctoRelacionado")
                    {
                        //Separar las columnas para obtenerlas por campo
                        string[] ColumnasPagos = PAGOS_PAGO_DOCRELACIONADO?.Split(',');

                        _IS_PAGOS_PAGO_DOCRELACIONADO = true;
                        foreach (var item in ColumnasPagos)
                        {

                            listBoxSeleccionadas.Items.Add("Pagos---> " + "Pago DoctoRelacionado " + item);
                            listBoxPagos.Items.Remove(listBoxPagos.SelectedItem);
                            _listaColumnasPagosSeleccionadas.Add("Pagos---> " + "Pago DoctoRelacionado " + item);

                            _listaColumnasPagosSeleccionadasParcial.Add("Pago DoctoRelacionado " + item);
                        }
                    }

                    if (selecto == "Versión")
                    {
                        listBoxSeleccionadas.Items.Add("Pagos---> " + listBoxPagos.SelectedItem);
                        listBoxPagos.Items.Remove(listBoxPagos.SelectedItem);
                        _listaColumnasPagosSeleccionadas.Add("Pagos---> " + selecto);
                        _listaColumnasPagosSeleccionadasParcial.Add(selecto);
                        // Only the single Versión column sets the payment level here.
                        _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobantePagos;

                    }

                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns the selected entry of listBoxSeleccionadas to its source box, using the prefix
        /// to find the level. A payment field cannot go back alone: choosing any field of a group
        /// removes every field of that group and puts the group name back once. Entries without a
        /// known prefix go back to the invoice box unchanged.
        /// </summary>
        private void ButtonIzquierda_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBoxSeleccionadas.SelectedIndex >= 0)
                {
                    String Seleccionado = listBoxSeleccionadas.Text;
                    // Each branch strips its prefix to get the bare name, e.g. "Nómina---> Puesto"
                    // returns "Puesto" to the payroll box.
                    if (Seleccionado.Contains("Concepto---> "))
                    {
                        String s = Seleccionado.Replace("Concepto---> ", "");

                        listBoxConcepto.Items.Add(s);
                        listBoxSeleccionadas.Items.Remove(listBoxSeleccionadas.SelectedItem);
                        _listaColumnasConcetposSeleccionadas.Remove(Seleccionado);
                        _listaColumnasConcetposSeleccionadasParcial.Remove(s);

                    }
                    else if (Seleccionado.Contains("Nómina---> "))
                    {
                        String s = Seleccionado.Replace("Nómina---> ", "");

                        listBoxNomina.Items.Add(s);
                        listBoxSeleccionadas.Items.Remove(listBoxSeleccionadas.SelectedItem);
                        _listaColumnasNominaSeleccionadas.Remove(Seleccionado);
                        _listaColumnasNominasSeleccionadasParcial.Remove(s);


                    }
                    else if (Seleccionado.Contains("CFDI Relacionados---> "))
                    {
                        String s = Seleccionado.Replace("CFDI Relacionados---> ", "");

                        listBoxCFDIRelacionados.Items.Add(s);
                        listBoxSeleccionadas.Items.Remove(listBoxSeleccionadas.SelectedItem);
                        _listaColumnasCFDIRelacionadosSeleccionadas.Remove(Seleccionado);
                        _listaColumnasCFDIRelacionadosSeleccionadasParcial.Remove(s);

                    }
                    else if (Seleccionado.Contains("Pagos---> "))
                    {
                        String s = Seleccionado.Replace("Pagos---> ", "");

                        // Versión is the only payment item that moves back on its own.
                        if (s == "Versión")
                        {
                            listBoxPagos.Items.Add(s);
                            listBoxSeleccionadas.Items.Remove(listBoxSeleccionadas.SelectedItem);
                            _listaColumnasPagosSeleccionadas.Remove(Seleccionado);
                            _listaColumnasPagosSeleccionadasParcial.Remove(s);

                        }

                        if (s.Contains("Totales"))
                        {
                            _IS_PAGOS_TOTALES = false;
                            // Removing an item shifts the later items up one place, so i-- keeps
                            // the loop at the same index. Example: with [Folio, Pagos---> Totales
                            // TotalRetencionesIVA, Pagos---> Totales TotalRetencionesISR], i = 1
                            // removes the IVA entry. i drops to 0 and the loop brings it back to
                            // 1, so the ISR entry is checked next.
                            for (int i = 0; i < listBoxSeleccionadas.Items.Count; i++)
                            {
                                object item = listBoxSeleccionadas.Items[i];
                                if (item.ToString().Contains("Totales"))
                                {
                                    listBoxSeleccionadas.Items.Remove(item);
                                    i--;
                                    _listaColumnasPagosSeleccionadas.Remove(item.ToString());
                                    _listaColumnasPagosSeleccionadasParcial.Remove(item.ToString().Replace("Pagos---> ", ""));

                                }

                            }
                            listBoxPagos.Items.Add("Totales");
                        }

                        // Totales fields are excluded here because one of them, MontoTotalPagos,
                        // also contains "Pago".
                        if (s.Contains("Pago") && !s.Contains("Totales"))
                        {
                            if (s.Contains("DoctoRelacionado"))
                            {
                                _IS_PAGOS_PAGO_DOCRELACIONADO = false;
                                for (int i = 0; i < listBoxSeleccionadas.Items.Count; i++)
                                {
                                    object item = listBoxSeleccionadas.Items[i];
                                    if (item.ToString().Contains("Pago DoctoRelacionado"))
                                    {
                                        listBoxSeleccionadas.Items.Remove(item);
                                        i--;
                                        _listaColumnasPagosSeleccionadas.Remove(item.ToString());
                                        _listaColumnasPagosSeleccionadasParcial.Remove(item.ToString().Replace("Pagos---> ", ""));

                                    }

                                }
                                listBoxPagos.Items.Add("Pago DoctoRelacionado");
                            }
                            else
                            {
                                _IS_PAGOS_PAGO = false;
                                for (int i = 0; i < listBoxSeleccionadas.Items.Count; i++)
                                {
                                    object item = listBoxSeleccionadas.Items[i];
                                    // Matches "Pago " with a trailing space, which neither
                                    // "Pagos---> " nor "Totales MontoTotalPagos" contains. It also
                                    // skips DoctoRelacionado fields, so only "Pago e Impuestos"
                                    // fields are removed.
                                    if (item.ToString().Contains("Pago ") && !item.ToString().Contains("DoctoRelacionado"))
                                    {
                                        listBoxSeleccionadas.Items.Remove(item);
                                        i--;
                                        _listaColumnasPagosSeleccionadas.Remove(item.ToString());
                                        _listaColumnasPagosSeleccionadasParcial.Remove(item.ToString().Replace("Pagos---> ", ""));

                                    }

                                }
                                listBoxPagos.Items.Add("Pago e Impuestos");
                            }

                        }

                    }
                    else
                    {
                        // Invoice names were stored bare, so the same string goes back to
                        // listBoxComprobante and is removed from the invoice list by value.
                        listBoxComprobante.Items.Add(listBoxSeleccionadas.SelectedItem);
                        listBoxSeleccionadas.Items.Remove(listBoxSeleccionadas.SelectedItem);
                        _listaColumnasComprbanteSeleccionadas.Remove(Seleccionado);

                    }

                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Puts the group name, or "Versión", back into listBoxPagos for one selected payment entry
        /// and clears that group's flag. It does not touch listBoxSeleccionadas or the per-level
        /// lists.
        /// </summary>
        public void removeColumnasPagos(String seleccionado)
        {
            String s = seleccionado.Replace("Pagos---> ", "");
            if (s == "Versión")
            {
                listBoxPagos.Items.Add(s);
            }

            if (s.Contains("Totales"))
            {
                _IS_PAGOS_TOTALES = false;
                listBoxPagos.Items.Add("Totales");
            }

            if (s.Contains("Pago"))
            {
                if (s.Contains("DoctoRelacionado"))
                {
                    _IS_PAGOS_PAGO_DOCRELACIONADO = false;
                    listBoxPagos.Items.Add("Pago DoctoRelacionado");
                }
                else
                {
                    _IS_PAGOS_PAGO = false;
                    listBoxPagos.Items.Add("Pago e Impuestos");
                }

            }
        }

        /// <summary>
        /// Moves the selected entry up one place. Example: in [A, B, C] with C selected, C is
        /// inserted at 1, giving [A, C, B, C]. The old copy, now at 3, is removed, giving [A, C,
        /// B], and the selection follows to 1. With the first entry selected, Insert(-1) throws
        /// before anything changes, and the empty catch ignores it, which also skips the refresh.
        /// </summary>
        private void ButtonArriba_Click(object sender, EventArgs e)
        {
            try
            {
                int currentIndex = listBoxSeleccionadas.SelectedIndex;
                if (listBoxSeleccionadas.SelectedIndex >= 0)
                {
                    listBoxSeleccionadas.Items.Insert(currentIndex - 1, listBoxSeleccionadas.Items[currentIndex]);
                    listBoxSeleccionadas.Items.RemoveAt(currentIndex + 1);
                    listBoxSeleccionadas.SelectedIndex = currentIndex - 1;
                }
                // Refreshes the snapshots so the new order reaches guardar and the builder.
                getTodasColumnasFinales();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves the selected entry down one place. Example: in [A, B, C] with A selected, A is
        /// inserted at 2, giving [A, B, A, C]. Index 0 is then removed, giving [B, A, C], and the
        /// selection moves to 1. The condition leaves out the last entry and the no-selection case.
        /// </summary>
        private void ButtonDown_Click(object sender, EventArgs e)
        {
            try
            {
                int currentIndex = listBoxSeleccionadas.SelectedIndex;
                if (currentIndex < listBoxSeleccionadas.Items.Count - 1 & currentIndex != -1)
                {
                    listBoxSeleccionadas.Items.Insert(currentIndex + 2, listBoxSeleccionadas.Items[currentIndex]);
                    listBoxSeleccionadas.Items.RemoveAt(currentIndex);
                    listBoxSeleccionadas.SelectedIndex = currentIndex + 1;
                }
                getTodasColumnasFinales();
            }
            catch (Exception)
            {
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            dataGridView1.Columns.Clear();
            getColumnasNivelComprobante();
            getColumnasNivelConceptos();
            getColumnasNivelPagos();
            getTodasColumnasFinales();
            //set datagrid view properties
            dataGridView1.ColumnHeadersHeight = 30;
            dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedHeaders;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeColumns = false;

            dataGridView1.Visible = true;
            foreach (String item in _listaColumnasSeleccionadas)
            {
                String ItemTemp = item.Replace("Concepto---> ", "Concepto | ");
                ItemTemp = ItemTemp.Replace("Nómina---> ", "Nómina | ");
                ItemTemp = ItemTemp.Replace("Pagos---> ", "Pagos | ");
                ItemTemp = ItemTemp.Replace("CFDI Relacionados---> ", "CFDI Relacionados | ");
                dataGridView1.Columns.Add(ItemTemp, ItemTemp);
                dataGridView1.Columns[ItemTemp].Frozen = false;
            }
            editarDatagrid();

        }

        /// <summary>
        /// Styling only; callers run it after adding the columns. The header height set here, 35,
        /// replaces the 30 the callers set first.
        /// </summary>
        private void editarDatagrid()
        {
            dataGridView1.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 8);
            dataGridView1.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.DodgerBlue;
            dataGridView1.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            dataGridView1.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.DodgerBlue;
            dataGridView1.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Corbel", 9, System.Drawing.FontStyle.Bold);
            dataGridView1.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            dataGridView1.RowTemplate.Height = 38;
            dataGridView1.ColumnHeadersHeight = 35;
        }

        /// <summary>
        /// Fills dataGridView1 with one empty column per selected entry, named and titled in " | "
        /// form, as a preview of the report's header row. Only getTodasColumnasFinales changes
        /// state; the results of the level getters are not used.
        /// </summary>
        private void gunaButton2_Click(object sender, EventArgs e)
        {
            dataGridView1.Columns.Clear();
            getColumnasNivelComprobante();
            getColumnasNivelConceptos();

            getColumnasNivelNomina();
            getColumnasNivelPagos();
            getColumnasNivelCFDRelacionados();
            getTodasColumnasFinales();
            //set datagrid view properties
            dataGridView1.ColumnHeadersHeight = 30;
            dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedHeaders;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridView1.AllowUserToResizeColumns = false;

            dataGridView1.Visible = true;
            // _listaColumnasSeleccionadas was just refreshed, so the columns follow the list box
            // order; e.g. "Pagos---> Versión" becomes the column "Pagos | Versión".
            foreach (String item in _listaColumnasSeleccionadas)
            {
                String ItemTemp = item.Replace("Concepto---> ", "Concepto | ");
                ItemTemp = ItemTemp.Replace("Nómina---> ", "Nómina | ");
                ItemTemp = ItemTemp.Replace("Pagos---> ", "Pagos | ");
                ItemTemp = ItemTemp.Replace("CFDI Relacionados---> ", "CFDI Relacionados | ");
                dataGridView1.Columns.Add(ItemTemp, ItemTemp);
                dataGridView1.Columns[ItemTemp].Frozen = false;

            }
            editarDatagrid();
        }

        /// <summary>
        /// Lets the user choose the output folder. The choice goes into txtPath and PathFull and is
        /// saved at once; cancelling changes nothing.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                Path = fbd.SelectedPath.ToString();
                txtPath.Text = Path;
                _configuracion.ReportePersonalizadoExcel.PathFull = Path;
                _configuracion.ReportePersonalizadoExcel.PathFull = Path;
                saveConfig(_configuracion);
            }
        }

        /// <summary>
        /// Passes the whole configuration object to a new ConfiguracionService on each call.
        /// </summary>
        private void saveConfig(Common.src.Model.Configuraciones.Configuracion _configuracion)
        {
            IConfiguracionService configService = new ConfiguracionService();
            configService.save(_configuracion);
        }

        /// <summary>
        /// Maps six built-in report names shown in comboBoxRFC to a TipoReportes value, marks the
        /// report as not custom and forces XLSX. Any other text, such as a saved layout name,
        /// leaves report type and format as they were. They then come from the initial
        /// PERSONALIZADO value and from the radio buttons.
        /// </summary>
        public void obtnerOtrosParametros()
        {
            if (comboBoxRFC.Text == "Completo")
            {
                _IsPersonalizado = false;
                _TipoReportes = TipoReportes.COMPLETO;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;

            }
            else if (comboBoxRFC.Text == "Metadata")
            {
                _IsPersonalizado = false;
                _TipoReportes = TipoReportes.METADATA;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
            else if (comboBoxRFC.Text == "CFDIs Relacionados")
            {
                _IsPersonalizado = false;
                _TipoReportes = TipoReportes.RELACIONADOS;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
            else if (comboBoxRFC.Text == "Desglosado por Conceptos")
            {
                _IsPersonalizado = false;
                _TipoReportes = TipoReportes.PARTIDAS;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
            else if (comboBoxRFC.Text == "Nómina 1.2")
            {
                _IsPersonalizado = false;
                _TipoReportes = TipoReportes.NOMINA;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
            else if (comboBoxRFC.Text == "Complemento de Pago")
            {
                _IsPersonalizado = false;
                _TipoReportes = TipoReportes.PAGOS;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }

            // Runs on every call, whatever the combo shows.
            if (_TipoProcedencia == TipoProcedencia.SEARCH)
            {
                _TipoProcedencia = TipoProcedencia.SEVER;
            }
        }

        /// <summary>
        /// Builds the report parameters: validates, takes a snapshot, persists the layout through
        /// guardar, then closes with DialogResult.OK. Validation errors are thrown as exceptions
        /// with user-facing text, shown in a message box, and the form stays open.
        /// </summary>
        private void gunaButton1_Click(object sender, EventArgs e)
        {
            // Runs before validation, so the report type and format are set even if validation
            // fails.
            obtnerOtrosParametros();
            try
            {
                // The checks run in order: output folder, then any selected column, then at least
                // one invoice-level column.
                if (txtPath.Text.Length == 0)
                {
                    throw new Exception("Favor de seleccionar la ruta donde se va a guardar el reporte");
                }

                if (listBoxSeleccionadas.Items.Count == 0)
                {
                    throw new Exception("Favor de seleccionar las columnas que deseas para la generación del reporte");
                }

                // A layout made only of level columns is rejected. The invoice list counts columns
                // moved by the buttons and columns restored by recargarListaColumnasGuardadas or
                // validarColumnas.
                if ((_listaColumnasComprbanteSeleccionadas.Count) == 0 || _listaColumnasComprbanteSeleccionadas == null)
                {
                    throw new Exception("Favor de seleccionar al menos una columna a nivel comoprobante para la generación del reporte");
                }

                // Refreshes _listaColumnasSeleccionadasFinal so the builder receives the list box
                // order.
                getTodasColumnasFinales();

                // Persisting before closing means the next session opens with this layout.
                guardar();
                DialogResult = DialogResult.OK;
                this.Close();

            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Version 4, payroll 1.2 (Version12), internal key and column layout are fixed here. The format comes
        /// from the radio buttons and the report type from obtnerOtrosParametros. The path is read
        /// from txtPath at call time. The column lists are the ones last built by
        /// getTodasColumnasFinales and the arrow buttons.
        /// </summary>
        public ParametrosBuilder getParametrosReporte()
        {
            // ObtenerTipoReportePersonalizado runs while this chain is evaluated, so the level
            // reflects listBoxSeleccionadas at this moment, not at the last button click.
            return new ParametrosBuilder()
                .addTipoVersion(TipoVersion.CUATRO_CERO)
                .addTipoFormato(_TipoFormatoReporte)
                .addTipoReportes(_TipoReportes)
                .addTipoReportePersonalizado(ObtenerTipoReportePersonalizado())
                .addTipoVersionNomina(TipoVersionNomina.Version12)
                .addTipoProcedencia(_TipoProcedencia)
                .addTipoClaveNomina(TipoclaveNomina.CLAVE_INTERNA)
                .addTipoReporteColumnaFila(TipoReporteColumnaFila.COLUMNA)
                .addPath(txtPath.Text)
                .addColumnasTodasSeleccionadas(_listaColumnasSeleccionadasFinal)

                .addColumnasComprobantesSeleccionadas(_listaColumnasComprbanteSeleccionadas)
                .addColumnasConceptoSeleccionadas(_listaColumnasConcetposSeleccionadas)
                .addColumnasNominaSeleccionadas(_listaColumnasNominaSeleccionadas)
                .addColumnasPagosSeleccionadas(_listaColumnasPagosSeleccionadas)
                .addColumnasCFDIRelacionadosSeleccionadas(_listaColumnasCFDIRelacionadosSeleccionadas)

                .addIsPagosPago(_IS_PAGOS_PAGO)
                .addIsPagosPagoDocumentoRelacionado(_IS_PAGOS_PAGO_DOCRELACIONADO)
                .addIsPagosTotales(_IS_PAGOS_TOTALES)
                .addIsReportePersonalizado(_IsPersonalizado);
        }

        /// <summary>
        /// Restores the last session's state, and the order matters. The saved used/unused lists
        /// must exist before the cargarColumnas* methods compare them. Both combos are filled
        /// first, so their SelectedIndexChanged handlers run before the list boxes are reloaded
        /// from configuration, and that reload replaces what the handlers put in those boxes.
        /// </summary>
        private void ReporteadorPersonalizadoForm_Load(object sender, EventArgs e)
        {

            // Fills the Lista_columnas* lists from configuration; the cargarColumnas* calls below
            // read them.
            obtenerListasColumnasUsadasAndNoUsadas();

            // Selecting the placeholder level fires gunaComboBox1_SelectedIndexChanged, which
            // shows the empty groupBox12 and sets the level to NivelComprobante.
            loadLosNiveles();

            // Selecting the first report name fires comboBoxRFC_SelectedIndexChanged.
            loadReportesPredefinidos();

            cargarColumnasComprobante();

            cargarColumnasConcepto();

            cargarColumnasNomina();

            cargarColumnasPagos();

            cargarColumnasCFDIRelacionados();

            // Runs after the source boxes are filled; it may pick a level in gunaComboBox1, which
            // shows that level's group.
            cargarColumnasSeleccionadas();

            // Rebuilds the per-level lists and the final list from the same saved string that
            // filled listBoxSeleccionadas.
            recargarListaColumnasGuardadas();

            cargarColumnasConceptoStatic();

            cargarColumnasNominaStatic();

            cargarColumnasCFDIRelacionadosStatic();

            cargarColumnasPagosStatic();

            // Applied last, so it wins over the Path and txtPath values the cargarColumnas*
            // methods set from PathBase.
            if (_configuracion != null)
            {
                txtPath.Text = _configuracion.ReportePersonalizadoExcel.PathFull;
            }

        }

        private void botonGuardarColumnas_Click(object sender, EventArgs e)
        {
            guardar();
        }

        /// <summary>
        /// Writes the current list boxes into the configuration and saves it. The source boxes give
        /// the unused strings. listBoxSeleccionadas gives the used strings per level, with prefixes
        /// stripped and payment fields collapsed to group names, plus the full "---&gt;" selection
        /// in display order. A level with no items keeps a null string, which the loaders read as
        /// nothing saved.
        /// </summary>
        public void guardar()
        {
            String listaColumnasNoUsadasComprobantes = null;
            String listaColumnasUsadasComprobantes = null;
            String listaColumnasNoUsadasConceptos = null;
            String listaColumnasUsadasConceptos = null;
            String listaColumnasNoUsadasNomina = null;
            String listaColumnasUsadasNomina = null;
            String listaColumnasNoUsadasCFDIRelacionados = null;
            String listaColumnasUsadasCFDIRelacionados = null;
            String listaColumnasNoUsadasPagos = null;
            String listaColumnasUsadasPagos = null;
            String listaColumnasUsadasTodas = null;

            // Each counter marks the first item of its string so that item is written without a
            // leading comma.
            int cont = 1, cont1 = 1,
                cont2 = 1, cont3 = 1,
                cont4 = 1, cont5 = 1,
                cont6 = 1, cont7 = 1,
                cont8 = 1, cont9 = 1, cont10 = 1;

            //comprobantes no usadas
            if (listBoxComprobante.Items.Count == 0)
            {
                listaColumnasNoUsadasComprobantes = null;
            }
            // In C#, null += item yields item, so the first append works from the null start.
            // Example: items "Folio" and "Serie" give "Folio,Serie".
            foreach (String item in listBoxComprobante.Items)
            {
                if (cont == 1)
                {
                    listaColumnasNoUsadasComprobantes += item;
                }
                else
                {
                    listaColumnasNoUsadasComprobantes = listaColumnasNoUsadasComprobantes + "," + item;

                }
                cont++;
            }

            //conceptos no usadas
            if (listBoxConcepto.Items.Count == 0)
            {
                listaColumnasNoUsadasConceptos = null;
            }

            if (listBoxPagos.Items.Count == 0)
            {
                listaColumnasNoUsadasPagos = null;
            }
            if (listBoxNomina.Items.Count == 0)
            {
                listaColumnasNoUsadasNomina = null;
            }

            foreach (String item in listBoxConcepto.Items)
            {
                if (cont1 == 1)
                {
                    listaColumnasNoUsadasConceptos += item;
                }
                else
                {
                    listaColumnasNoUsadasConceptos = listaColumnasNoUsadasConceptos + "," + item;

                }
                cont1++;
            }

            foreach (String item in listBoxNomina.Items)
            {
                if (cont5 == 1)
                {
                    listaColumnasNoUsadasNomina += item;
                }
                else
                {
                    listaColumnasNoUsadasNomina = listaColumnasNoUsadasNomina + "," + item;

                }
                cont5++;
            }

            foreach (String item in listBoxCFDIRelacionados.Items)
            {
                if (cont7 == 1)
                {
                    listaColumnasNoUsadasCFDIRelacionados += item;
                }
                else
                {
                    listaColumnasNoUsadasCFDIRelacionados = listaColumnasNoUsadasCFDIRelacionados + "," + item;

                }
                cont7++;
            }
            //pagos
            foreach (String item in listBoxPagos.Items)
            {
                String item1 = "";

                if (item.Contains("Totales"))
                {
                    _IS_PAGOS_TOTALES = false;
                    item1 = "Totales";
                    if (cont10 == 1)
                    {
                        listaColumnasNoUsadasPagos += item1;
                    }
                    else
                    {
                        listaColumnasNoUsadasPagos = listaColumnasNoUsadasPagos + "," + item1;

                    }

                }

                // "Pago DoctoRelacionado" is told apart first; any other item containing "Pago" is
                // saved as "Pago e Impuestos".
                if (item.Contains("Pago"))
                {
                    if (item.Contains("DoctoRelacionado"))
                    {
                        _IS_PAGOS_PAGO_DOCRELACIONADO = false;
                        item1 = "Pago DoctoRelacionado";
                        if (cont10 == 1)
                        {
                            listaColumnasNoUsadasPagos += item1;
                        }
                        else
                        {
                            listaColumnasNoUsadasPagos = listaColumnasNoUsadasPagos + "," + item1;

                        }
                    }
                    else
                    {
                        _IS_PAGOS_PAGO = false;
                        item1 = "Pago e Impuestos";
                        if (cont10 == 1)
                        {
                            listaColumnasNoUsadasPagos += item1;
                        }
                        else
                        {
                            listaColumnasNoUsadasPagos = listaColumnasNoUsadasPagos + "," + item1;

                        }
                    }

                }
                if (item == "Versión")
                {
                    if (cont10 == 1)
                    {
                        listaColumnasNoUsadasPagos += item;
                    }
                    else
                    {
                        listaColumnasNoUsadasPagos = listaColumnasNoUsadasPagos + "," + item;

                    }
                }
                cont10++;
            }

            // Routes each selected entry by its prefix, and payment fields collapse to group
            // names, each written once. Example, with no other payment group flagged: "Pagos--->
            // Versión", "Pagos---> Totales TotalRetencionesIVA" and "Pagos---> Totales
            // MontoTotalPagos" give "Versión,Totales".
            foreach (String item in listBoxSeleccionadas.Items)
            {
                if (item.Contains("Concepto---> "))
                {
                    String item1 = item.Replace("Concepto---> ", "");
                    if (cont2 == 1)
                    {
                        listaColumnasUsadasConceptos += item1;
                    }
                    else
                    {
                        listaColumnasUsadasConceptos = listaColumnasUsadasConceptos + "," + item1;

                    }
                    cont2++;
                }
                else if (item.Contains("Nómina---> "))
                {
                    String item2 = item.Replace("Nómina---> ", "");
                    if (cont6 == 1)
                    {
                        listaColumnasUsadasNomina += item2;
                    }
                    else
                    {
                        listaColumnasUsadasNomina = listaColumnasUsadasNomina + "," + item2;

                    }
                    cont6++;
                }
                else if (item.Contains("CFDI Relacionados---> "))
                {
                    String item3 = item.Replace("CFDI Relacionados---> ", "");
                    if (cont8 == 1)
                    {
                        listaColumnasUsadasCFDIRelacionados += item3;
                    }
                    else
                    {
                        listaColumnasUsadasCFDIRelacionados = listaColumnasUsadasCFDIRelacionados + "," + item3;

                    }
                    cont8++;
                }
                else if (item.Contains("Pagos---> "))
                {
                    // The flags set below stay true for later entries in this loop.
                    string item5 = item.Replace("Pagos---> ", "");
                    if (item5.Contains("Totales "))
                    {
                        _IS_PAGOS_TOTALES = true;
                    }
                    if (item5.Contains("Pago") && !item5.Contains("Totales"))
                    {
                        if (item5.Contains("DoctoRelacionado"))
                        {
                            _IS_PAGOS_PAGO_DOCRELACIONADO = true;
                        }
                        else
                        {
                            _IS_PAGOS_PAGO = true;
                        }
                    }
                    // Set to an empty string at the first payment entry so the Contains checks
                    // below can run; with no payment entry it stays null.
                    if (listaColumnasUsadasPagos == null)
                    {
                        listaColumnasUsadasPagos = "";
                    }
                    if (item5 == "Versión")
                    {
                        if (!listaColumnasUsadasPagos.Contains("Versión"))
                        {
                            if (cont9 == 1)
                            {
                                listaColumnasUsadasPagos += item5;
                            }
                            else
                            {
                                listaColumnasUsadasPagos = listaColumnasUsadasPagos + "," + item5;

                            }
                            cont9++;
                        }
                    }

                    // These group checks run for every payment entry. Each uses Contains on the
                    // string built so far, so a group name is written only once.
                    if (_IS_PAGOS_PAGO_DOCRELACIONADO)
                    {
                        if (!listaColumnasUsadasPagos.Contains("DoctoRelacionado"))
                        {
                            if (cont9 == 1)
                            {
                                listaColumnasUsadasPagos += "Pago DoctoRelacionado";
                            }
                            else
                            {
                                listaColumnasUsadasPagos += ",Pago DoctoRelacionado";
                            }
                            cont9++;
                        }
                    }

                    if (_IS_PAGOS_TOTALES)
                    {
                        if (!listaColumnasUsadasPagos.Contains("Totales"))
                        {
                            if (cont9 == 1)
                            {
                                listaColumnasUsadasPagos += "Totales";
                            }
                            else
                            {
                                listaColumnasUsadasPagos += ",Totales";
                            }
                            cont9++;
                        }
                    }

                    if (_IS_PAGOS_PAGO)
                    {
                        if (!listaColumnasUsadasPagos.Contains("Pago e Impuestos"))
                        {
                            if (cont9 == 1)
                            {
                                listaColumnasUsadasPagos += "Pago e Impuestos";
                            }
                            else
                            {
                                listaColumnasUsadasPagos += ",Pago e Impuestos";
                            }
                            cont9++;
                        }
                    }

                }
                else
                {
                    // Anything without a level prefix is an invoice-level column.
                    if (cont4 == 1)
                    {
                        listaColumnasUsadasComprobantes += item;
                    }
                    else
                    {
                        listaColumnasUsadasComprobantes = listaColumnasUsadasComprobantes + "," + item;

                    }
                    cont4++;
                }
            }

            //comprobantes
            _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteNoUsadas = listaColumnasNoUsadasComprobantes;
            // Every level string is overwritten, including with null, so columns from the previous
            // save do not remain.
            _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteUsadas = listaColumnasUsadasComprobantes;

            //conceptos
            _configuracion.ReportePersonalizadoExcel.ColumnasConceptoNoUsadas = listaColumnasNoUsadasConceptos;
            _configuracion.ReportePersonalizadoExcel.ColumnasConceptoUsadas = listaColumnasUsadasConceptos;

            //nomina
            _configuracion.ReportePersonalizadoExcel.ColumnasNominaNoUsadas = listaColumnasNoUsadasNomina;
            _configuracion.ReportePersonalizadoExcel.ColumnasNominaUsadas = listaColumnasUsadasNomina;

            //cfdird
            _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosNoUsadas = listaColumnasNoUsadasCFDIRelacionados;
            _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosUsadas = listaColumnasUsadasCFDIRelacionados;

            //pagos
            _configuracion.ReportePersonalizadoExcel.ColumnasPagosNoUsadas = listaColumnasNoUsadasPagos;
            _configuracion.ReportePersonalizadoExcel.ColumnasPagosUsadas = listaColumnasUsadasPagos;

            //path
            _configuracion.ReportePersonalizadoExcel.PathFull = txtPath.Text;
            // Both path keys receive the text box value; the loaders read PathBase into Path.
            _configuracion.ReportePersonalizadoExcel.PathBase = txtPath.Text;

            // Refreshes _listaColumnasSeleccionadas from the list box so the joined string below
            // keeps the display order.
            getTodasColumnasFinales();

            foreach (String item in _listaColumnasSeleccionadas)
            {

                if (cont3 == 1)
                {
                    listaColumnasUsadasTodas += item;
                }
                else
                {
                    listaColumnasUsadasTodas = listaColumnasUsadasTodas + "," + item;
                }

                cont3++;
            }

            // Kept in "--->" form; the constructor, cargarColumnasSeleccionadas and
            // recargarListaColumnasGuardadas read it on the next open.
            _configuracion.ReportePersonalizadoExcel.ColumnasSeleccionadasTodas = listaColumnasUsadasTodas;
            saveConfig(_configuracion);

        }

        /// <summary>
        /// Splits the ten saved used/unused strings into fresh lists. A null string leaves its list
        /// empty. An empty string still yields one element, because "".Split(',') returns a single
        /// empty string, so that list's Count is 1.
        /// </summary>
        public void obtenerListasColumnasUsadasAndNoUsadas()
        {
            //comprobante

            String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteNoUsadas;
            String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteUsadas;

            Lista_columnasComprobantesNoUsadas = new List<string>();
            Lista_columnasComprobantesUsadas = new List<string>();

            //conceptos
            String LcnC = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoNoUsadas;
            String LcuC = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoUsadas;

            Lista_columnasConceptosNoUsadas = new List<string>();
            Lista_columnasConceptosUsadas = new List<string>();

            //columnasNomina
            String LcnN = _configuracion.ReportePersonalizadoExcel.ColumnasNominaNoUsadas;
            String LcuN = _configuracion.ReportePersonalizadoExcel.ColumnasNominaUsadas;

            Lista_columnasNominaNoUsadas = new List<string>();
            Lista_columnasNominaUsadas = new List<string>();

            //cfdirelac
            String LcnCFDIR = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosNoUsadas;
            String LcuCFDIR = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosUsadas;

            Lista_columnasCFDIRelacionadosNoUsadas = new List<string>();
            Lista_columnasCFDIRelacionadosUsadas = new List<string>();

            //columnasPagos

            String LcnP = _configuracion.ReportePersonalizadoExcel.ColumnasPagosNoUsadas;
            String LcuP = _configuracion.ReportePersonalizadoExcel.ColumnasPagosUsadas;

            Lista_columnasPagosNoUsadas = new List<string>();
            Lista_columnasPagosUsadas = new List<string>();

            //columnasComProbante
            if (Lcn != null)
            {
                // Names in these strings cannot contain commas, since the comma is the only
                // separator.
                var arrayTmp1 = Lcn?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasComprobantesNoUsadas.Add(item);
                }
            }

            if (Lcu != null)
            {
                var arrayTmp1 = Lcu?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasComprobantesUsadas.Add(item);
                }
            }

            //conceptos

            if (LcnC != null)
            {

                var arrayTmp1 = LcnC?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasConceptosNoUsadas.Add(item);
                }
            }

            if (LcuC != null)
            {
                var arrayTmp1 = LcuC?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasConceptosUsadas.Add(item);
                }
            }

            //nomina
            if (LcnN != null)
            {

                var arrayTmp1 = LcnN?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasNominaNoUsadas.Add(item);
                }
            }
            if (LcuN != null)
            {

                var arrayTmp1 = LcuN?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasNominaUsadas.Add(item);
                }
            }

            //cfdirel
            if (LcnCFDIR != null)
            {

                var arrayTmp1 = LcnCFDIR?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasCFDIRelacionadosNoUsadas.Add(item);
                }
            }
            if (LcuCFDIR != null)
            {

                var arrayTmp1 = LcuCFDIR?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasCFDIRelacionadosUsadas.Add(item);
                }
            }

            //pagos
            if (LcnP != null)
            {

                var arrayTmp1 = LcnP?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasPagosNoUsadas.Add(item);
                }
            }

            if (LcuP != null)
            {

                var arrayTmp1 = LcuP?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    Lista_columnasPagosUsadas.Add(item);
                }
            }

        }

        /// <summary>
        /// Refills listBoxComprobante with the saved unused invoice columns minus the used ones.
        /// Example: unused "Folio,Serie,Total" with used "Serie" gives Folio and Total. With no
        /// unused string, the box stays empty after Clear, which removes the items
        /// InitializeComponent put there.
        /// </summary>
        private void cargarColumnasComprobante()
        {
            cargarColumnasComprobanteStatic();
            // The box is emptied and the method stops only when the used count equals the catalog
            // count and the unused count equals the used count. The nested ifs have no else, so
            // every other case falls through to the rebuild below.
            if (Lista_columnasComprobantesNoUsadas?.Count() > 0 || Lista_columnasComprobantesUsadas?.Count() > 0)
            {
                if (Lista_columnasComprobantesUsadas.Count() == _listaColumnasComprobantesStatic.Count())
                    if (Lista_columnasComprobantesNoUsadas?.Count() == Lista_columnasComprobantesUsadas?.Count())
                    {
                        listBoxComprobante.Items.Clear();
                        return;
                    }
            }


            String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteNoUsadas;
            String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteUsadas;
            listBoxComprobante.Items.Clear();

            if (Lcn != null)
            {
                List<string> listaTMPNU = new List<string>();

                var arrayTmp1 = Lcn?.Split(',');
                var arrayTmp2 = Lcu?.Split(',');

                if (arrayTmp2 != null)
                {
                    // Except also returns each name once, so a name listed twice in the unused
                    // string appears once in the box.
                    listaTMPNU = arrayTmp1?.Except(arrayTmp2)?.ToList();
                }
                else
                {
                    listaTMPNU = arrayTmp1?.ToList();
                }

                foreach (var item in listaTMPNU)
                {
                    listBoxComprobante.Items.Add(item);
                }
            }

            // guardar writes the same text to PathFull and PathBase, so either check shows the
            // saved folder.
            if (_configuracion.ReportePersonalizadoExcel.PathFull != null)
            {
                Path = _configuracion.ReportePersonalizadoExcel.PathBase;
                txtPath.Text = Path;

            }

            if (_configuracion.ReportePersonalizadoExcel.PathBase != null)
            {
                txtPath.Text = Path;

            }
        }

        /// <summary>
        /// Rebuilds the per-level selection lists and the " | " final list from the saved "---&gt;
        /// " layout. Entries are routed by prefix; anything without a Concepto, Nómina, Pagos or
        /// CFDI Relacionados prefix goes to the invoice-level list. Items are appended to the
        /// existing lists, so every call adds them again.
        /// </summary>
        private void recargarListaColumnasGuardadas()
        {
            List<string> r = new List<string>();
            _listaColumnasSeleccionadasFinal = new List<string>();

            String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasSeleccionadasTodas;

            if (Lcn != null)
            {
                // Example: "Folio,Concepto---> Importe" adds "Folio" to the invoice list and
                // "Concepto---> Importe" to the concept list. The final list gets "Folio" and
                // "Concepto | Importe".
                var arrayTmp1 = Lcn?.Split(',');

                foreach (var item in arrayTmp1)
                {
                    if (item.Contains("Concepto---> "))
                    {
                        _listaColumnasConcetposSeleccionadas.Add(item);
                    }
                    else if (item.Contains("Nómina---> "))
                    {
                        _listaColumnasNominaSeleccionadas.Add(item);
                    }
                    else if (item.Contains("Pagos---> "))
                    {
                        _listaColumnasPagosSeleccionadas.Add(item);
                    }
                    else if (item.Contains("CFDI Relacionados---> "))
                    {
                        _listaColumnasCFDIRelacionadosSeleccionadas.Add(item);
                    }
                    else
                    {
                        _listaColumnasComprbanteSeleccionadas.Add(item);
                    }
                    String ItemTemp = item.Replace("Concepto---> ", "Concepto | ");
                    ItemTemp = ItemTemp.Replace("Nómina---> ", "Nómina | ");
                    ItemTemp = ItemTemp.Replace("Pagos---> ", "Pagos | ");
                    ItemTemp = ItemTemp.Replace("CFDI Relacionados---> ", "CFDI Relacionados | ");
                    _listaColumnasSeleccionadasFinal.Add(ItemTemp);

                }
            }

        }

        /// <summary>
        /// Shows the saved selection in its saved order. It then picks the level from the first
        /// prefix found, testing Concepto, Nómina, Pagos, then CFDI Relacionados, and disables the
        /// other levels' groups.
        /// </summary>
        private void cargarColumnasSeleccionadas()
        {
            listBoxSeleccionadas.Items.Clear();
            String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasSeleccionadasTodas;

            if (Lcn != null)
            {
                var arrayTmp1 = Lcn.Split(',');

                foreach (var item in arrayTmp1)
                {
                    listBoxSeleccionadas.Items.Add(item);
                }

                int index = 0;
                if (Lcn.Contains("Concepto--->"))
                {

                    // Setting SelectedIndex fires gunaComboBox1_SelectedIndexChanged first, so the
                    // Enabled = false lines after it override what the handler enabled. FindString
                    // returns -1 when the text is missing, and that index clears the selection.
                    index = gunaComboBox1.FindString("Nivel Concepto");
                    gunaComboBox1.SelectedIndex = index;
                    groupBox5.Enabled = false;
                    groupBox11.Enabled = false;
                    groupBox14.Enabled = false;
                }
                else if (Lcn.Contains("Nómina--->"))
                {

                    index = gunaComboBox1.FindString("Nivel Nómina");
                    gunaComboBox1.SelectedIndex = index;
                    groupBox4.Enabled = false;
                    groupBox11.Enabled = false;
                    groupBox14.Enabled = false;

                }
                else if (Lcn.Contains("Pagos--->"))
                {

                    index = gunaComboBox1.FindString("Nivel Pagos");
                    gunaComboBox1.SelectedIndex = index;
                    groupBox4.Enabled = false;
                    groupBox5.Enabled = false;
                    groupBox14.Enabled = false;

                }
                else if (Lcn.Contains("CFDI Relacionados--->"))
                {

                    index = gunaComboBox1.FindString("Nivel CFDI Relacionados");
                    gunaComboBox1.SelectedIndex = index;
                    groupBox4.Enabled = false;
                    groupBox5.Enabled = false;
                    groupBox11.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the concept source box. If the saved selection had concept entries, it starts
        /// from the saved unused string; otherwise from the full concept catalog string. In both
        /// cases the saved used columns are subtracted. Example: catalog "Cantidad,Importe,IVA"
        /// with used "IVA" leaves Cantidad and Importe.
        /// </summary>
        private void cargarColumnasConcepto()
        {
            cargarColumnasConceptoStatic();
            if (Lista_columnasConceptosNoUsadas?.Count() > 0 || Lista_columnasConceptosUsadas?.Count() > 0)
            {
                if (Lista_columnasConceptosUsadas.Count() == _listaColumnasConcetposStatic.Count())

                    if (Lista_columnasConceptosNoUsadas?.Count() == Lista_columnasConceptosUsadas?.Count())
                    {
                        listBoxConcepto.Items.Clear();
                        return;
                    }
            }

            // A null saved selection takes the catalog branch at the end.
            if (ListaColumnasSeleccionadasReciente != null)
            {
                if (ListaColumnasSeleccionadasReciente.Contains("Concepto---> "))
                {
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoNoUsadas;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoUsadas;
                    listBoxConcepto.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',');
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1.ToList();
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxConcepto.Items.Add(item);
                        }
                    }
                }
                else
                {
                    // With no concept entries saved, the full catalog is the starting point, so
                    // every name except the used ones is offered.
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoStatic;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoUsadas;
                    listBoxConcepto.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',');
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1.ToList();
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxConcepto.Items.Add(item);
                        }
                    }

                }
            }
            else
            {
                String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoStatic;
                String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoUsadas;
                listBoxConcepto.Items.Clear();
                if (Lcn != null)
                {
                    var listaTMPNU = new List<string>();

                    var arrayTmp1 = Lcn?.Split(',').ToList();
                    var arrayTmp2 = Lcu?.Split(',').ToList();
                    if (arrayTmp2 != null)
                    {
                        listaTMPNU = arrayTmp1?.Except(arrayTmp2).ToList();
                    }
                    else
                    {
                        listaTMPNU = arrayTmp1;
                    }

                    foreach (var item in listaTMPNU)
                    {
                        listBoxConcepto.Items.Add(item);
                    }
                }
            }

            // Same path handling as cargarColumnasComprobante.
            if (_configuracion.ReportePersonalizadoExcel.PathFull != null)
            {
                Path = _configuracion.ReportePersonalizadoExcel.PathBase;
                txtPath.Text = Path;

            }

            if (_configuracion.ReportePersonalizadoExcel.PathBase != null)
            {
                txtPath.Text = Path;

            }

        }

        /// <summary>
        /// Same three-way rebuild as cargarColumnasConcepto, for payments. The saved unused and
        /// used strings hold group names and "Versión", as guardar writes them.
        /// </summary>
        private void cargarColumnasPagos()
        {
            cargarColumnasPagosStatic();
            if (Lista_columnasPagosNoUsadas?.Count() > 0 || Lista_columnasPagosUsadas?.Count() > 0)
            {
                if (Lista_columnasPagosUsadas.Count() == _listaColumnasPagosStatic.Count())

                    if (Lista_columnasPagosNoUsadas?.Count() == Lista_columnasPagosUsadas?.Count())
                    {
                        listBoxPagos.Items.Clear();
                        return;
                    }
            }

            if (ListaColumnasSeleccionadasReciente != null)
            {
                if (ListaColumnasSeleccionadasReciente.Contains("Pagos---> "))
                {
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasPagosNoUsadas;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasPagosUsadas;
                    listBoxPagos.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',').ToList();
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1;
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxPagos.Items.Add(item);
                        }
                    }
                }
                else
                {
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasPagosStatic;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasPagosUsadas;
                    listBoxPagos.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',').ToList();
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1;
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxPagos.Items.Add(item);
                        }
                    }

                }

            }
            else
            {
                String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasPagosStatic;
                String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasPagosUsadas;
                listBoxPagos.Items.Clear();
                if (Lcn != null)
                {
                    List<String> listaTMPNU = new List<string>();

                    var arrayTmp1 = Lcn?.Split(',').ToList();
                    var arrayTmp2 = Lcu?.Split(',').ToList();

                    if (arrayTmp2 != null)
                    {
                        listaTMPNU = arrayTmp1?.Except(arrayTmp2).ToList();
                    }
                    else
                    {
                        listaTMPNU = arrayTmp1;
                    }

                    foreach (var item in listaTMPNU)
                    {
                        listBoxPagos.Items.Add(item);
                    }
                }
            }

            if (_configuracion.ReportePersonalizadoExcel.PathFull != null)
            {
                Path = _configuracion.ReportePersonalizadoExcel.PathBase;
                txtPath.Text = Path;

            }

            if (_configuracion.ReportePersonalizadoExcel.PathBase != null)
            {
                txtPath.Text = Path;

            }

        }

        /// <summary>
        /// Same three-way rebuild for payroll, keyed on the "Nómina---&gt; " prefix.
        /// </summary>
        private void cargarColumnasNomina()
        {
            cargarColumnasNominaStatic();
            if (Lista_columnasNominaNoUsadas?.Count() > 0 || Lista_columnasNominaUsadas?.Count() > 0)
            {
                if (Lista_columnasNominaUsadas.Count() == _listaColumnasNominaStatic.Count())
                    if (Lista_columnasNominaNoUsadas?.Count() == Lista_columnasNominaUsadas?.Count())
                    {
                        listBoxNomina.Items.Clear();
                        return;
                    }
            }

            if (ListaColumnasSeleccionadasReciente != null)
            {
                if (ListaColumnasSeleccionadasReciente.Contains("Nómina---> "))
                {
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasNominaNoUsadas;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasNominaUsadas;
                    listBoxNomina.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',').ToList();
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1;
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxNomina.Items.Add(item);
                        }
                    }
                }
                else
                {
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasNominaStatic;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasNominaUsadas;
                    listBoxNomina.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',').ToList();
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1;
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxNomina.Items.Add(item);
                        }
                    }

                }
            }
            else
            {
                String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasNominaStatic;
                String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasNominaUsadas;
                listBoxNomina.Items.Clear();
                if (Lcn != null)
                {
                    List<String> listaTMPNU = new List<string>();

                    var arrayTmp1 = Lcn?.Split(',').ToList();
                    var arrayTmp2 = Lcu?.Split(',').ToList();

                    if (arrayTmp2 != null)
                    {
                        listaTMPNU = arrayTmp1?.Except(arrayTmp2).ToList();
                    }
                    else
                    {
                        listaTMPNU = arrayTmp1;
                    }

                    foreach (var item in listaTMPNU)
                    {
                        listBoxNomina.Items.Add(item);
                    }
                }
            }

            if (_configuracion.ReportePersonalizadoExcel.PathFull != null)
            {
                Path = _configuracion.ReportePersonalizadoExcel.PathBase;
                txtPath.Text = Path;

            }

            if (_configuracion.ReportePersonalizadoExcel.PathBase != null)
            {
                txtPath.Text = Path;

            }

        }

        /// <summary>
        /// Same three-way rebuild for related CFDI, keyed on the "CFDI Relacionados---&gt; "
        /// prefix.
        /// </summary>
        private void cargarColumnasCFDIRelacionados()
        {
            cargarColumnasCFDIRelacionadosStatic();
            if (Lista_columnasCFDIRelacionadosNoUsadas?.Count() > 0 || Lista_columnasCFDIRelacionadosUsadas?.Count() > 0)
            {
                if (Lista_columnasCFDIRelacionadosUsadas.Count() == _listaColumnasCFDIRelacionadosStatic.Count())
                    if (Lista_columnasCFDIRelacionadosNoUsadas?.Count() == Lista_columnasCFDIRelacionadosUsadas?.Count())
                    {
                        listBoxCFDIRelacionados.Items.Clear();
                        return;
                    }
            }

            if (ListaColumnasSeleccionadasReciente != null)
            {
                if (ListaColumnasSeleccionadasReciente.Contains("CFDI Relacionados---> "))
                {
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosNoUsadas;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosUsadas;
                    listBoxCFDIRelacionados.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',').ToList();
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1;
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxCFDIRelacionados.Items.Add(item);
                        }
                    }
                }
                else
                {
                    String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosStatic;
                    String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosUsadas;
                    listBoxCFDIRelacionados.Items.Clear();
                    if (Lcn != null)
                    {
                        List<string> listaTMPNU = new List<string>();

                        var arrayTmp1 = Lcn?.Split(',').ToList();
                        var arrayTmp2 = Lcu?.Split(',').ToList();

                        if (arrayTmp2 != null)
                        {
                            listaTMPNU = arrayTmp1.Except(arrayTmp2).ToList();
                        }
                        else
                        {
                            listaTMPNU = arrayTmp1;
                        }

                        foreach (var item in listaTMPNU)
                        {
                            listBoxCFDIRelacionados.Items.Add(item);
                        }
                    }

                }

            }
            else
            {
                String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosStatic;
                String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosUsadas;
                listBoxCFDIRelacionados.Items.Clear();
                if (Lcn != null)
                {
                    List<String> listaTMPNU = new List<string>();

                    var arrayTmp1 = Lcn?.Split(',').ToList();
                    var arrayTmp2 = Lcu?.Split(',').ToList();

                    if (arrayTmp2 != null)
                    {
                        listaTMPNU = arrayTmp1?.Except(arrayTmp2).ToList();
                    }
                    else
                    {
                        listaTMPNU = arrayTmp1;
                    }

                    foreach (var item in listaTMPNU)
                    {
                        listBoxCFDIRelacionados.Items.Add(item);
                    }
                }
            }

            if (_configuracion.ReportePersonalizadoExcel.PathFull != null)
            {
                Path = _configuracion.ReportePersonalizadoExcel.PathBase;
                txtPath.Text = Path;

            }

            if (_configuracion.ReportePersonalizadoExcel.PathBase != null)
            {
                txtPath.Text = Path;

            }

        }

        /// <summary>
        /// Replaces the invoice catalog with the configured static string split on commas; a null
        /// string leaves it empty. The four loaders below do the same for their levels.
        /// </summary>
        public void cargarColumnasComprobanteStatic()
        {
            String Lcs = _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteStatic;

            _listaColumnasComprobantesStatic = new List<string>();
            if (Lcs != null)
            {

                var arrayTmp1 = Lcs?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    _listaColumnasComprobantesStatic.Add(item);
                }
            }

        }

        public void cargarColumnasCFDIRelacionadosStatic()
        {
            String Lcs = _configuracion.ReportePersonalizadoExcel.ColumnasCFDIRelacionadosStatic;

            _listaColumnasCFDIRelacionadosStatic = new List<string>();
            if (Lcs != null)
            {

                var arrayTmp1 = Lcs?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    _listaColumnasCFDIRelacionadosStatic.Add(item);
                }
            }

        }

        public void cargarColumnasConceptoStatic()
        {
            _listaColumnasConcetposStatic = new List<String>();
            String Lcs = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoStatic;
            if (Lcs != null)
            {
                var arrayTmp1 = Lcs?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    _listaColumnasConcetposStatic.Add(item);
                }
            }

        }

        public void cargarColumnasPagosStatic()
        {
            _listaColumnasPagosStatic = new List<String>();
            String Lcs = _configuracion.ReportePersonalizadoExcel.ColumnasPagosStatic;
            if (Lcs != null)
            {
                var arrayTmp1 = Lcs?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    _listaColumnasPagosStatic.Add(item);
                }
            }

        }

        public void cargarColumnasNominaStatic()
        {
            _listaColumnasNominaStatic = new List<String>();
            String Lcs = _configuracion.ReportePersonalizadoExcel.ColumnasNominaStatic;
            if (Lcs != null)
            {
                var arrayTmp1 = Lcs?.Split(',');
                foreach (var item in arrayTmp1)
                {
                    _listaColumnasNominaStatic.Add(item);
                }
            }

        }

        private void button8_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Refills comboBoxRFC with the configured report names and selects the first, which fires
        /// comboBoxRFC_SelectedIndexChanged. With no names, nothing is selected.
        /// </summary>
        private void loadReportesPredefinidos()
        {
            comboBoxRFC.Items.Clear();
            if (_configuracion != null)
            {
                LISTA_REPORTES_PREDEFINIDOS = _configuracion.ReportePersonalizadoExcel.ListaNombresReportesPredefinidos;
                LISTA_REPORTES_PREDEFINIDOS_STATIC = _configuracion.ReportePersonalizadoExcel.ListaNombresReportesPredefinidosStatic;
            }

            if (comboBoxRFC != null)
            {
                foreach (var item in LISTA_REPORTES_PREDEFINIDOS)
                {
                    comboBoxRFC.Items.Add(item);
                }

                //poner el primero
                if (comboBoxRFC.Items.Count > 0)
                {
                    comboBoxRFC.SelectedIndex = 0;
                }
            }
        }

        private void botonImprtar_Click(object sender, EventArgs e)
        {
            try
            {
                cargarComprobanteImportar();
                cargarConceptoImportar();
                validarColumnas();
                cargarColumnasSeleccionadaImportada();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds the whole selection from _listaColumnasSeleccionadasImportada. Both prefix
        /// forms are accepted and stored as "---&gt;". Each name must be in its level's catalog or
        /// it is dropped without notice, and accepted names are removed from the source boxes.
        /// Callers refill the source boxes first, so these removals start from full catalogs.
        /// Payment fields are checked by their group name.
        /// </summary>
        public void validarColumnas()
        {
            _IsImportadoNomina = false;
            _IsImportadoConcepto = false;

            // With no import data, the current final list becomes the input, so a saved layout
            // placed there is rebuilt the same way.
            if (!(_listaColumnasSeleccionadasImportada != null && _listaColumnasSeleccionadasImportada.Count > 0))
            {
                _listaColumnasSeleccionadasImportada = _listaColumnasSeleccionadasFinal;
            }

            // Every per-level list and payment flag starts over, so the result depends only on the
            // input list.
            _listaColumnasSeleccionadasFinal = new List<string>();
            _listaColumnasConcetposSeleccionadas = new List<String>();
            _listaColumnasComprbanteSeleccionadas = new List<String>();
            _listaColumnasNominaSeleccionadas = new List<String>();
            _listaColumnasPagosSeleccionadas = new List<String>();
            _listaColumnasCFDIRelacionadosSeleccionadas = new List<String>();
            _IS_PAGOS_PAGO = false;
            _IS_PAGOS_TOTALES = false;
            _IS_PAGOS_PAGO_DOCRELACIONADO = false;
            // Cleared here; cargarColumnasSeleccionadaImportada refills it from the accepted list.
            listBoxSeleccionadas.Items.Clear();
            foreach (String item in _listaColumnasSeleccionadasImportada)
            {
                // Example: "Concepto | Importe" checks "Importe" against the catalog and stores
                // "Concepto---> Importe".
                if (item.Contains("Concepto | "))
                {
                    String item1 = item.Replace("Concepto | ", "");
                    String item2 = item.Replace("Concepto | ", "Concepto---> ");

                    _IsImportadoConcepto = true;

                    // Unknown names are skipped without a message; botonImportarExportar compares
                    // list lengths to notice them.
                    if (_listaColumnasConcetposStatic.Contains(item1))
                    {
                        listBoxConcepto.Items.Remove(item1);
                        _listaColumnasSeleccionadasFinal.Add(item2);
                        _listaColumnasConcetposSeleccionadas.Add(item2);
                    }
                }
                else if (item.Contains("Concepto---> "))
                {
                    String item1 = item.Replace("Concepto---> ", "");
                    _IsImportadoConcepto = true;
                    if (_listaColumnasConcetposStatic.Contains(item1))
                    {
                        listBoxConcepto.Items.Remove(item1);
                        _listaColumnasSeleccionadasFinal.Add(item);
                        _listaColumnasConcetposSeleccionadas.Add(item);
                    }
                }
                else if (item.Contains("Nómina | "))
                {
                    String item1 = item.Replace("Nómina | ", "");
                    String item2 = item.Replace("Nómina | ", "Nómina---> ");
                    _IsImportadoNomina = true;
                    if (_listaColumnasNominaStatic.Contains(item1))
                    {
                        listBoxNomina.Items.Remove(item1);
                        _listaColumnasSeleccionadasFinal.Add(item2);
                        _listaColumnasNominaSeleccionadas.Add(item2);
                    }
                }
                else if (item.Contains("Nómina---> "))
                {
                    String item1 = item.Replace("Nómina---> ", "");
                    _IsImportadoNomina = true;
                    if (_listaColumnasNominaStatic.Contains(item1))
                    {
                        listBoxNomina.Items.Remove(item1);
                        _listaColumnasSeleccionadasFinal.Add(item);
                        _listaColumnasNominaSeleccionadas.Add(item);
                    }
                }
                else if (item.Contains("CFDI Relacionados | "))
                {
                    String item1 = item.Replace("CFDI Relacionados | ", "");
                    String item2 = item.Replace("CFDI Relacionados | ", "CFDI Relacionados---> ");
                    _IsImportadoCFDRelacionados = true;
                    if (_listaColumnasCFDIRelacionadosStatic.Contains(item1))
                    {
                        listBoxCFDIRelacionados.Items.Remove(item1);
                        _listaColumnasSeleccionadasFinal.Add(item2);
                        _listaColumnasCFDIRelacionadosSeleccionadas.Add(item2);
                    }
                }
                else if (item.Contains("CFDI Relacionados---> "))
                {
                    String item1 = item.Replace("CFDI Relacionados---> ", "");
                    _IsImportadoCFDRelacionados = true;
                    if (_listaColumnasCFDIRelacionadosStatic.Contains(item1))
                    {
                        listBoxCFDIRelacionados.Items.Remove(item1);
                        _listaColumnasSeleccionadasFinal.Add(item);
                        _listaColumnasCFDIRelacionadosSeleccionadas.Add(item);
                    }
                }
                else if (item.Contains("Pagos | "))
                {
                    String item1 = item.Replace("Pagos | ", "");
                    String item2 = item.Replace("Pagos | ", "Pagos---> ");

                    _IsImportadoPagos = true;

                    // In " | " form, a payments field is checked against the catalog by the name
                    // of its group, e.g. "Totales", as in the "---> " branch below.
                    if (item1 == "Versión")
                    {
                        if (_listaColumnasPagosStatic.Contains(item1))
                        {
                            listBoxPagos.Items.Remove(item1);
                            _listaColumnasSeleccionadasFinal.Add(item2);
                            _listaColumnasPagosSeleccionadas.Add(item2);
                        }
                    }

                    // Tested before "Pago" because the field MontoTotalPagos makes "Totales
                    // MontoTotalPagos" contain "Pago" as well.
                    if (item1.Contains("Totales"))
                    {
                        _IS_PAGOS_TOTALES = true;
                        if (_listaColumnasPagosStatic.Contains("Totales"))
                        {
                            listBoxPagos.Items.Remove("Totales");
                            _listaColumnasSeleccionadasFinal.Add(item2);
                            _listaColumnasPagosSeleccionadas.Add(item2);
                        }

                    }

                    else if (item1.Contains("Pago"))
                    {
                        // DoctoRelacionado fields are matched against "Pago DoctoRelacionado", and
                        // all other "Pago" fields against "Pago e Impuestos".
                        if (item1.Contains("DoctoRelacionado"))
                        {
                            _IS_PAGOS_PAGO_DOCRELACIONADO = false;
                            if (_listaColumnasPagosStatic.Contains("Pago DoctoRelacionado"))
                            {
                                listBoxPagos.Items.Remove("Pago DoctoRelacionado");
                                _listaColumnasSeleccionadasFinal.Add(item2);
                                _listaColumnasPagosSeleccionadas.Add(item2);
                            }
                        }
                        else
                        {
                            _IS_PAGOS_PAGO = false;
                            if (_listaColumnasPagosStatic.Contains("Pago e Impuestos"))
                            {
                                listBoxPagos.Items.Remove("Pago e Impuestos");
                                _listaColumnasSeleccionadasFinal.Add(item2);
                                _listaColumnasPagosSeleccionadas.Add(item2);
                            }
                        }
                    }
                }
                else if (item.Contains("Pagos---> "))
                {
                    String item1 = item.Replace("Pagos---> ", "");

                    _IsImportadoPagos = true;

                    if (item1 == "Versión")
                    {
                        if (_listaColumnasPagosStatic.Contains(item1))
                        {
                            listBoxPagos.Items.Remove(item1);
                            _listaColumnasSeleccionadasFinal.Add(item);
                            _listaColumnasPagosSeleccionadas.Add(item);
                        }
                    }

                    // The arrow form is tested with "Totales " including the space, which every
                    // totals field has after the group name.
                    if (item1.Contains("Totales "))
                    {
                        _IS_PAGOS_TOTALES = true;

                        String item2 = "Totales";

                        if (_listaColumnasPagosStatic.Contains(item2))
                        {
                            listBoxPagos.Items.Remove(item2);
                            _listaColumnasSeleccionadasFinal.Add(item);
                            _listaColumnasPagosSeleccionadas.Add(item);
                        }

                    }

                    else if (item1.Contains("Pago"))
                    {
                        if (item1.Contains("DoctoRelacionado"))
                        {
                            _IS_PAGOS_PAGO_DOCRELACIONADO = false;

                            String item2 = "Pago DoctoRelacionado";

                            if (_listaColumnasPagosStatic.Contains(item2))
                            {
                                listBoxPagos.Items.Remove(item2);
                                _listaColumnasSeleccionadasFinal.Add(item);
                                _listaColumnasPagosSeleccionadas.Add(item);
                            }

                        }
                        else
                        {
                            _IS_PAGOS_PAGO = false;

                            String item2 = "Pago e Impuestos";

                            if (_listaColumnasPagosStatic.Contains(item2))
                            {
                                listBoxPagos.Items.Remove(item2);
                                _listaColumnasSeleccionadasFinal.Add(item);
                                _listaColumnasPagosSeleccionadas.Add(item);
                            }

                        }

                    }

                }
                else
                {
                    // Invoice names must match a catalog entry exactly, accents and case included.
                    if (_listaColumnasComprobantesStatic.Contains(item))
                    {
                        listBoxComprobante.Items.Remove(item);
                        _listaColumnasSeleccionadasFinal.Add(item);
                        _listaColumnasComprbanteSeleccionadas.Add(item);
                    }

                }
            }
            // Redraws listBoxSeleccionadas from the accepted list.
            cargarColumnasSeleccionadaImportada();
        }

        /// <summary>
        /// Redraws listBoxSeleccionadas from _listaColumnasSeleccionadasFinal and keeps what is
        /// shown as the new final list. When the input had both payroll and concept entries, every
        /// entry containing "Concepto" is left out; the other three flag combinations keep
        /// everything. Example: [Folio, Concepto---&gt; Importe, Nómina---&gt; Puesto] with both
        /// flags gives [Folio, Nómina---&gt; Puesto]. It then picks the level from the first
        /// matching prefix and enables only that level's group.
        /// </summary>
        public void cargarColumnasSeleccionadaImportada()
        {
            listBoxSeleccionadas.Items.Clear();
            List<string> listaNuevaC = new List<string>();
            foreach (String item in _listaColumnasSeleccionadasFinal)
            {

                if (_IsImportadoNomina && _IsImportadoConcepto)
                {
                    if (!item.Contains("Concepto"))
                    {
                        listBoxSeleccionadas.Items.Add(item);
                        listaNuevaC.Add(item);
                    }
                }
                else if (_IsImportadoNomina && !_IsImportadoConcepto)
                {
                    listBoxSeleccionadas.Items.Add(item);
                    listaNuevaC.Add(item);
                }
                else if (!_IsImportadoNomina && _IsImportadoConcepto)
                {
                    listBoxSeleccionadas.Items.Add(item);
                    listaNuevaC.Add(item);
                }
                else if (!_IsImportadoNomina && !_IsImportadoConcepto)
                {
                    listBoxSeleccionadas.Items.Add(item);
                    listaNuevaC.Add(item);
                }
            }

            _listaColumnasSeleccionadasFinal = listaNuevaC;
            // This local has the same name as the field ListaColumnasSeleccionadasReciente but
            // does not change it.
            String ListaColumnasSeleccionadasReciente = String.Join(",", listaNuevaC);

            //poner indice en nivel......
            if (ListaColumnasSeleccionadasReciente.Contains("Concepto--->"))
            {

                // Setting the index fires gunaComboBox1_SelectedIndexChanged before the Enabled
                // lines below adjust the groups.
                int index = gunaComboBox1.FindString("Nivel Concepto");
                gunaComboBox1.SelectedIndex = index;
                groupBox5.Enabled = false;
                groupBox4.Enabled = true;
                groupBox11.Enabled = false;
                groupBox14.Enabled = false;
            }
            else if (ListaColumnasSeleccionadasReciente.Contains("Nómina--->"))
            {

                int index = gunaComboBox1.FindString("Nivel Nómina");
                gunaComboBox1.SelectedIndex = index;
                groupBox4.Enabled = false;
                groupBox5.Enabled = true;
                groupBox11.Enabled = false;
                groupBox14.Enabled = false;

            }
            else if (ListaColumnasSeleccionadasReciente.Contains("Pagos--->"))
            {

                int index = gunaComboBox1.FindString("Nivel Pagos");
                gunaComboBox1.SelectedIndex = index;
                groupBox4.Enabled = false;
                groupBox5.Enabled = false;
                groupBox11.Enabled = true;
                groupBox14.Enabled = false;

            }
            else if (ListaColumnasSeleccionadasReciente.Contains("CFDI Relacionados--->"))
            {

                int index = gunaComboBox1.FindString("Nivel CFDI Relacionados");
                gunaComboBox1.SelectedIndex = index;
                groupBox4.Enabled = false;
                groupBox5.Enabled = false;
                groupBox11.Enabled = false;
                groupBox14.Enabled = true;
            }
        }

        /// <summary>
        /// Sets the level combo from the current final list and enables only that level's group,
        /// using the same prefix order as cargarColumnasSeleccionadaImportada.
        /// </summary>
        public void seleccionarNiveles()
        {
            string ListaColumnasSeleccionadasReciente = String.Join(",", _listaColumnasSeleccionadasFinal);

            //poner indice en nivel......
            if (ListaColumnasSeleccionadasReciente.Contains("Concepto--->"))
            {

                int index = gunaComboBox1.FindString("Nivel Concepto");
                gunaComboBox1.SelectedIndex = index;
                groupBox5.Enabled = false;
                groupBox4.Enabled = true;
                groupBox11.Enabled = false;
                groupBox14.Enabled = false;
            }
            else if (ListaColumnasSeleccionadasReciente.Contains("Nómina--->"))
            {

                int index = gunaComboBox1.FindString("Nivel Nómina");
                gunaComboBox1.SelectedIndex = index;
                groupBox4.Enabled = false;
                groupBox5.Enabled = true;
                groupBox11.Enabled = false;
                groupBox14.Enabled = false;

            }
            else if (ListaColumnasSeleccionadasReciente.Contains("Pagos--->"))
            {

                int index = gunaComboBox1.FindString("Nivel Pagos");
                gunaComboBox1.SelectedIndex = index;
                groupBox4.Enabled = false;
                groupBox5.Enabled = false;
                groupBox11.Enabled = true;
                groupBox14.Enabled = false;

            }
            else if (ListaColumnasSeleccionadasReciente.Contains("CFDI Relacionados--->"))
            {

                int index = gunaComboBox1.FindString("Nivel CFDI Relacionados");
                gunaComboBox1.SelectedIndex = index;
                groupBox4.Enabled = false;
                groupBox5.Enabled = false;
                groupBox11.Enabled = false;
                groupBox14.Enabled = true;
            }
        }

        /// <summary>
        /// Resets the concept source box to the full catalog, which is the starting point
        /// validarColumnas removes chosen columns from. The next three methods do the same for
        /// payments, payroll and invoice columns.
        /// </summary>
        public void cargarConceptoImportar()
        {

            listBoxConcepto.Items.Clear();

            foreach (String item in _listaColumnasConcetposStatic)
            {
                listBoxConcepto.Items.Add(item);
            }
        }

        public void cargarPagosImportar()
        {

            listBoxPagos.Items.Clear();

            foreach (String item in _listaColumnasPagosStatic)
            {
                listBoxPagos.Items.Add(item);
            }
        }

        public void cargarNominaImportar()
        {

            listBoxNomina.Items.Clear();

            foreach (String item in _listaColumnasNominaStatic)
            {
                listBoxNomina.Items.Add(item);
            }
        }

        public void cargarComprobanteImportar()
        {
            listBoxComprobante.Items.Clear();
            foreach (String item in _listaColumnasComprobantesStatic)
            {
                listBoxComprobante.Items.Add(item);
            }
        }

        private void botonExporttar_Click(object sender, EventArgs e)
        {
            try
            {
                creteHeaders();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes a workbook whose first row holds one header per entry of
        /// _listaColumnasSeleccionadasFinal, in order, then opens it through the shell if the file
        /// exists.
        /// </summary>
        private void creteHeaders()
        {
            // The timestamp goes down to seconds, so two exports get the same name only if they
            // run in the same second.
            String fileName = "Layout_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
            // The configured export folder wins; txtPath is used only when PathExportar is null.
            String path = System.IO.Path.Combine(_configuracion.ReportePersonalizadoExcel.PathExportar ?? txtPath.Text, fileName);
            ExcelPackageManager eManager = new ExcelPackageManager();
            eManager.init("Layout Exportación");

            int k = 1;
            foreach (String item in _listaColumnasSeleccionadasFinal)
            {
                eManager.setCellValueColFormatToWithAndAlignmenHorizontal(k, 35, ExcelHorizontalAlignment.Center);
                // The column for the next header is whatever setCellValueHeader returns.
                k = eManager.setCellValueHeader(k, item);
                eManager.getWorksheet().Row(1).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                eManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(65, 71, 72));
                eManager.getWorksheet().Row(1).Style.Font.Color.SetColor(System.Drawing.Color.White);
                eManager.getWorksheet().Row(1).Style.Font.Size = 12;
            }
            eManager.save(path);

            if (File.Exists(path))
            {
                System.Diagnostics.Process.Start(path);
            }
        }

        private void botonExportar_Click(object sender, EventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                PathExportar = fbd.SelectedPath.ToString();
                _configuracion.ReportePersonalizadoExcel.PathExportar = PathExportar;
                saveConfig(_configuracion);
            }
        }

        private void botonImportar_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Archivo | *.xlsx;";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    PathImportar = openFileDialog.FileName;

                    String ArchivoEse = "";
                    if (!String.IsNullOrWhiteSpace(PathImportar))
                    {
                        ArchivoEse = PathImportar.Substring(PathImportar.Length - 17);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the import/export dialog with the current " | " selection. Unless that dialog was
        /// cancelled, the returned columns replace the selection through the same
        /// refill-and-validate path used for a saved report. The user is then offered to save the
        /// result as a predefined report, with a warning first when columns were lost.
        /// </summary>
        private void botonImportarExportar_Click(object sender, EventArgs e)
        {
            // Refreshes the snapshot so the dialog receives the list box order.
            getTodasColumnasFinales();
            _parametrosPersonalizado = new ParametrosReportePersonalizado();
            var importarExportarForm = new ReportePersoImportarExportarForm(_connection, _configuracion, _listaColumnasSeleccionadasFinal);
            new transparentBg(this, importarExportarForm, true);
            // The child's DialogResult is read after transparentBg returns.
            if (DialogResult.Cancel != importarExportarForm.DialogResult)
            {
                _parametrosPersonalizado = importarExportarForm.getParametrosReporte();

                _listaColumnasSeleccionadasImportada = _parametrosPersonalizado.ListaColumnasImportadas;

                // Refills four source boxes before validarColumnas removes the accepted columns
                // from them.
                cargarComprobanteImportar();
                cargarConceptoImportar();
                cargarNominaImportar();
                cargarPagosImportar();
                validarColumnas();
                cargarColumnasSeleccionadaImportada();

                // validarColumnas drops unknown names, and cargarColumnasSeleccionadaImportada may
                // drop concept entries, so a shorter final list means something was lost. Example:
                // 12 columns imported and 10 kept shows the warning.
                if (_listaColumnasSeleccionadasImportada.Count != _listaColumnasSeleccionadasFinal.Count)
                {
                    DialogResult dialogResult = MessageBox.Show(" Algunas columnas son inválidas... "
                                + Environment.NewLine + Environment.NewLine
                                + "¿Aún así deseas guardar este reporte en la lista de los predefinidos?"
                              , "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.Yes)
                    {
                        var guardarReporteForm = new GuardarReporteForm(_connection, _configuracion, null);
                        new transparentBg(this, guardarReporteForm, true);
                        if (DialogResult.Cancel != guardarReporteForm.DialogResult)
                        {
                            _NOMBRE_REPORTE = guardarReporteForm.getNombreReporte();
                            guardaEnListaPredefinidos();
                        }
                    }
                }
                else
                {
                    DialogResult dialogResult = MessageBox.Show(" Importación del layout con éxito!!! "
                                + Environment.NewLine + Environment.NewLine
                                + "¿Deseas guardar este reporte en la lista de los predefinidos?"
                              , "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        var guardarReporteForm = new GuardarReporteForm(_connection, _configuracion, null);
                        new transparentBg(this, guardarReporteForm, true);
                        if (DialogResult.Cancel != guardarReporteForm.DialogResult)
                        {
                            _NOMBRE_REPORTE = guardarReporteForm.getNombreReporte();
                            guardaEnListaPredefinidos();
                        }
                    }
                }




            }

        }

        /// <summary>
        /// Saves the current final list as "name:col1,col2,..." in ListaReportesGuardados and the
        /// name in ListaNombresReportesPredefinidos, then persists and reloads the combo. Only the
        /// concept separator is turned back into "---&gt;" here; validarColumnas accepts either
        /// form when the report is loaded. An empty final list saves nothing.
        /// </summary>
        public void guardaEnListaPredefinidos()
        {
            int cont = 1;
            string repTemp;
            repTemp = _NOMBRE_REPORTE;

            if (_listaColumnasSeleccionadasFinal.Count > 0)
            {
                foreach (String item in _listaColumnasSeleccionadasFinal)
                {
                    // Example: name R1 with [Folio, Concepto | Importe] gives
                    // "R1:Folio,Concepto---> Importe".
                    string rt = item.Replace("Concepto | ", "Concepto---> ");

                    if (cont == 1)
                    {
                        repTemp = repTemp + ":" + rt;
                    }
                    else
                    {
                        repTemp = repTemp + "," + rt;
                    }

                    cont++;
                }

                // A second save under the same name adds another entry; selecting and deleting
                // both use the first entry that starts with "name:".
                _configuracion.ReportePersonalizadoExcel.ListaReportesGuardados.Add(repTemp);
                _configuracion.ReportePersonalizadoExcel.ListaNombresReportesPredefinidos.Add(_NOMBRE_REPORTE);
                guardarEnYaml(_configuracion);
                loadReportesPredefinidos();
            }
        }

        /// <summary>
        /// Works like guardaEnListaPredefinidos, but first takes a snapshot of listBoxSeleccionadas
        /// and turns the Concepto, Nómina and Pagos separators back into "---&gt;". Related-CFDI
        /// entries keep " | ", which validarColumnas also accepts.
        /// </summary>
        public void GuardaReporteListaPredefinidos()
        {
            getTodasColumnasFinales();
            int cont = 1;
            string repTemp;
            repTemp = _NOMBRE_REPORTE;

            if (_listaColumnasSeleccionadasFinal.Count > 0)
            {
                foreach (String item in _listaColumnasSeleccionadasFinal)
                {
                    string tf = item.Replace("Concepto | ", "Concepto---> ");
                    tf = tf.Replace("Nómina | ", "Nómina---> ");
                    tf = tf.Replace("Pagos | ", "Pagos---> ");

                    if (cont == 1)
                    {
                        repTemp = repTemp + ":" + tf;
                    }
                    else
                    {
                        repTemp = repTemp + "," + tf;
                    }

                    cont++;
                }

                _configuracion.ReportePersonalizadoExcel.ListaReportesGuardados.Add(repTemp);
                _configuracion.ReportePersonalizadoExcel.ListaNombresReportesPredefinidos.Add(_NOMBRE_REPORTE);
                guardarEnYaml(_configuracion);
                loadReportesPredefinidos();
            }
        }

        /// <summary>
        /// Serializes the configuration through the YAML reader, registers it under the
        /// "appConfigurations" key, then saves it through saveConfig.
        /// </summary>
        public void guardarEnYaml(Configuracion configuracion)
        {
            IConfiguracionReader<Configuracion> configuracionReader = new ConfiguracionReaderYaml();
            configuracionReader.serializar(configuracion);
            IConfigurationBuilder configurationBuilder = new ConfigurationBuilderYaml(configuracionReader);
            configurationBuilder.Add("appConfigurations", configuracion);
            saveConfig(configuracion);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = listBoxSeleccionadas.Items.Count - 1; i >= 0; i--)
                {
                    if (listBoxSeleccionadas.Items[i].ToString().Contains("Concepto---> "))
                    {

                        String Value1 = listBoxSeleccionadas.Items[i].ToString().Replace("Concepto---> ", "");
                        var quitarDuplicadoB = quitarDuplicado(listBoxConcepto, Value1);
                        if (!quitarDuplicadoB)
                        {
                            listBoxConcepto.Items.Add(Value1);
                        }
                        _listaColumnasConcetposSeleccionadas.Remove(Value1);
                        _listaColumnasConcetposSeleccionadasParcial.Remove(Value1);
                    }
                    else
                    {
                        String Value = listBoxSeleccionadas.Items[i].ToString();
                        var quitarDuplicadoB = quitarDuplicado(listBoxComprobante, Value);
                        if (!quitarDuplicadoB)
                        {
                            listBoxComprobante.Items.Add(Value);
                        }
                    }
                    listBoxSeleccionadas.Items.RemoveAt(i);
                }
            }
            catch (Exception)
            {
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                //listBoxComprobante..................
                for (int i = listBoxComprobante.Items.Count - 1; i >= 0; i--)
                {
                    String Value = listBoxComprobante.Items[i].ToString();
                    var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, Value);
                    if (!quitarDuplicadoB)
                    {
                        listBoxSeleccionadas.Items.Add(listBoxComprobante.Items[i].ToString());
                    }
                    _listaColumnasComprbanteSeleccionadas.Add(Value);
                    listBoxComprobante.Items.RemoveAt(i);
                }

                //ListBoxConceptos..................................
                for (int i = listBoxConcepto.Items.Count - 1; i >= 0; i--)
                {
                    String Value = listBoxConcepto.Items[i].ToString();
                    String value1 = "Concepto---> " + Value;
                    var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, value1);
                    if (!quitarDuplicadoB)
                    {
                        listBoxSeleccionadas.Items.Add("Concepto---> " + Value);
                    }

                    listBoxConcepto.Items.RemoveAt(i);
                    _listaColumnasConcetposSeleccionadas.Add("Concepto---> " + Value);
                    _listaColumnasConcetposSeleccionadasParcial.Add(Value);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the list box already holds an item whose text equals value exactly,
        /// using an ordinal, case-sensitive comparison; an empty box returns false. The move-all
        /// and remove-all buttons use it to avoid adding the same name twice.
        /// </summary>
        public bool quitarDuplicado(ListBox listbox, String value)
        {
            String s = value;
            bool band = false;
            foreach (Object item in listbox.Items)
            {
                if (item.ToString().Equals(s))
                {
                    band = true;
                    break;
                }
            }

            return band;
        }

        /// <summary>
        /// Deletes the report selected in comboBoxRFC after confirmation. Names found by substring
        /// inside a built-in name are left alone without a message. Otherwise the name is removed
        /// from the local list, the combo and the configuration names, and its "name:" entry is
        /// removed from ListaReportesGuardados. The configuration is then saved and reloaded into
        /// the combo.
        /// </summary>
        private void gunaButton3_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dialogResult = MessageBox.Show("¿Estas seguro que deseas borrar este reporte de la lista de los predefinidos?"
           , "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    if (comboBoxRFC.SelectedIndex >= 0)
                    {
                        String reporte = comboBoxRFC.SelectedItem.ToString();
                        // Substring match: a saved report named "Meta" counts as built-in if any
                        // built-in name contains "Meta".
                        String S1 = LISTA_REPORTES_PREDEFINIDOS_STATIC.Where(x => x.Contains(reporte)).FirstOrDefault();

                        if (S1 == null)
                        {

                            String nombre = reporte + ":";
                            int index1 = LISTA_REPORTES_PREDEFINIDOS.FindIndex((item => item == reporte));
                            // The saved entry is found by the name followed by a colon, the format
                            // the save methods write.
                            int index2 = _configuracion.ReportePersonalizadoExcel.ListaReportesGuardados.FindIndex((item => item.StartsWith(nombre)));

                            LISTA_REPORTES_PREDEFINIDOS.RemoveAt(index1);
                            comboBoxRFC.Items.Remove(comboBoxRFC.SelectedItem);

                            _configuracion.ReportePersonalizadoExcel.ListaNombresReportesPredefinidos.Remove(reporte);
                            _configuracion.ReportePersonalizadoExcel.ListaReportesGuardados.RemoveAt(index2);

                            guardarEnYaml(_configuracion);
                            loadReportesPredefinidos();
                        }


                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reacts to a report choice. A built-in name, found by substring in the static list, only
        /// switches the editors: the placeholder keeps them on, and any other built-in turns off
        /// the column editor, import/export and preview. A saved layout clears the selection and
        /// rebuilds it from its "name:col,col" entry through validarColumnas.
        /// </summary>
        private void comboBoxRFC_SelectedIndexChanged(object sender, EventArgs e)
        {
            String Lcn = _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteNoUsadas;
            String Lcu = _configuracion.ReportePersonalizadoExcel.ColumnasComprobanteUsadas;

            //conceptos
            String LcnC = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoNoUsadas;

            String LcuC = _configuracion.ReportePersonalizadoExcel.ColumnasConceptoUsadas;

            //columnasNomina
            String LcnN = _configuracion.ReportePersonalizadoExcel.ColumnasNominaNoUsadas;
            String LcuN = _configuracion.ReportePersonalizadoExcel.ColumnasNominaUsadas;

            //columnasPagos

            String LcnP = _configuracion.ReportePersonalizadoExcel.ColumnasPagosNoUsadas;
            String LcuP = _configuracion.ReportePersonalizadoExcel.ColumnasPagosUsadas;

            botonEliminar.Enabled = true;

            if (comboBoxRFC.SelectedIndex >= 0)
            {
                String reporte = comboBoxRFC.SelectedItem.ToString();
                String S1 = LISTA_REPORTES_PREDEFINIDOS_STATIC.Where(x => x.Contains(reporte)).FirstOrDefault();
                if (S1 != null)
                {
                    // The placeholder keeps deletion off but leaves editing on.
                    if (S1 == "Selecciona un tipo de reporte")
                    {
                        botonEliminar.Enabled = false;

                        groupBox6.Enabled = true;
                        groupBox10.Enabled = true;
                        gunaButton2.Enabled = true;
                    }
                    else
                    {
                        botonEliminar.Enabled = false;

                        groupBox6.Enabled = false;
                        groupBox10.Enabled = false;
                        gunaButton2.Enabled = false;

                    }
                }
                else
                {
                    Lista_columnasComprobantesNoUsadas = new List<string>();
                    Lista_columnasComprobantesUsadas = new List<string>();

                    Lista_columnasConceptosNoUsadas = new List<string>();
                    Lista_columnasConceptosUsadas = new List<string>();

                    Lista_columnasNominaNoUsadas = new List<string>();
                    Lista_columnasNominaUsadas = new List<string>();

                    Lista_columnasPagosNoUsadas = new List<string>();
                    Lista_columnasPagosUsadas = new List<string>();

                    listBoxSeleccionadas.Items.Clear();
                    _listaColumnasSeleccionadasFinal = new List<string>();
                    // Emptying the import list makes validarColumnas fall back to
                    // _listaColumnasSeleccionadasFinal, which is filled from the saved entry just
                    // below.
                    _listaColumnasSeleccionadasImportada = new List<string>();

                    botonEliminar.Enabled = true;

                    groupBox6.Enabled = true;
                    groupBox10.Enabled = true;
                    gunaButton2.Enabled = true;

                    String nombre = reporte + ":";
                    // The saved entry is the first one whose text starts with the name followed by
                    // a colon.
                    String S2 = _configuracion.ReportePersonalizadoExcel.ListaReportesGuardados.Where(item => item.StartsWith(nombre)).FirstOrDefault();
                    if (S2 != null)
                    {
                        // Removing "name:" leaves the comma list, which is split the same way as
                        // guardar's strings.
                        String Columnas1 = S2.Replace(nombre, "");
                        var arrayTmp1 = Columnas1?.Split(',');

                        foreach (var item in arrayTmp1)
                        {
                            _listaColumnasSeleccionadasFinal.Add(item);
                        }

                        // Same refill, validate and redraw sequence as after an import.
                        cargarComprobanteImportar();
                        cargarConceptoImportar();
                        cargarNominaImportar();
                        cargarPagosImportar();
                        validarColumnas();
                        cargarColumnasSeleccionadaImportada();
                        // Sets the level combo from the rebuilt list.
                        seleccionarNiveles();
                    }

                }


            }
        }

        /// <summary>
        /// Returns every selected entry to its source box. It walks backwards so RemoveAt(i) never
        /// shifts an entry not yet visited. quitarDuplicado keeps a name from appearing twice in a
        /// source box, which is how the many fields of a payment group become one group name again.
        /// The _IS_PAGOS_* flags are left as they are; guardar recomputes them from the boxes.
        /// </summary>
        private void gunaButton3_Click_1(object sender, EventArgs e)
        {
            try
            {
                bool band = false;
                for (int i = listBoxSeleccionadas.Items.Count - 1; i >= 0; i--)
                {
                    if (listBoxSeleccionadas.Items[i].ToString().Contains("Concepto---> "))
                    {
                        String valueTemporal = listBoxSeleccionadas.Items[i].ToString().Replace("Concepto---> ", "");
                        if (valueTemporal.Length > 3)
                        {
                            var quitarDuplicadoB = quitarDuplicado(listBoxConcepto, valueTemporal);
                            if (!quitarDuplicadoB)
                            {
                                listBoxConcepto.Items.Add(valueTemporal);
                            }
                        }
                        _listaColumnasConcetposSeleccionadas.Remove("Concepto---> " + valueTemporal);
                        _listaColumnasConcetposSeleccionadasParcial.Remove(valueTemporal);
                    }
                    else if (listBoxSeleccionadas.Items[i].ToString().Contains("Nómina---> "))
                    {
                        String valueTemporal = listBoxSeleccionadas.Items[i].ToString().Replace("Nómina---> ", "");
                        if (valueTemporal.Length > 3)
                        {
                            var quitarDuplicadoB = quitarDuplicado(listBoxNomina, valueTemporal);
                            if (!quitarDuplicadoB)
                            {
                                listBoxNomina.Items.Add(valueTemporal);
                            }
                        }
                        _listaColumnasNominaSeleccionadas.Remove("Nómina---> " + valueTemporal);
                        _listaColumnasNominasSeleccionadasParcial.Remove(valueTemporal);
                    }

                    else if (listBoxSeleccionadas.Items[i].ToString().Contains("CFDI Relacionados---> "))
                    {
                        String valueTemporal = listBoxSeleccionadas.Items[i].ToString().Replace("CFDI Relacionados---> ", "");
                        if (valueTemporal.Length > 3)
                        {
                            var quitarDuplicadoB = quitarDuplicado(listBoxCFDIRelacionados, valueTemporal);
                            if (!quitarDuplicadoB)
                            {
                                listBoxCFDIRelacionados.Items.Add(valueTemporal);
                            }
                        }
                        _listaColumnasCFDIRelacionadosSeleccionadas.Remove("CFDI Relacionados---> " + valueTemporal);
                        _listaColumnasCFDIRelacionadosSeleccionadasParcial.Remove(valueTemporal);
                    }

                    else if (listBoxSeleccionadas.Items[i].ToString().Contains("Pagos---> "))
                    {
                        String valueTemporal = listBoxSeleccionadas.Items[i].ToString().Replace("Pagos---> ", "");
                        // Once any DoctoRelacionado field is seen, band stays true for the rest of
                        // the loop; the duplicate check keeps the group name from being added more
                        // than once.
                        if (valueTemporal.Contains("DoctoRelacionado"))
                        {
                            band = true;
                        }

                        if (valueTemporal.Length > 3)
                        {
                            // Entries that already hold a group name or "Versión" go back as they
                            // are.
                            if (valueTemporal == "Versión" || valueTemporal == "Totales" || valueTemporal == "Pago e Impuestos" || valueTemporal == "Pago DoctoRelacionado")
                            {
                                bool quitarDuplicadoB = quitarDuplicado(listBoxPagos, valueTemporal);
                                if (!quitarDuplicadoB)
                                {

                                    listBoxPagos.Items.Add(valueTemporal);
                                }
                            }

                            // Example: "Totales TotalRetencionesIVA" puts "Totales" back once, and
                            // the other ten totals fields find it already there.
                            if (valueTemporal.Contains("Totales"))
                            {
                                bool quitarDuplicadoB = quitarDuplicado(listBoxPagos, "Totales");
                                if (!quitarDuplicadoB)
                                {

                                    listBoxPagos.Items.Add("Totales");
                                }
                            }

                            // Example: "Pago FechaPago" maps to "Pago e Impuestos".
                            // DoctoRelacionado fields are excluded because they contain "Pago "
                            // too.
                            if (valueTemporal.Contains("Pago ") && !valueTemporal.Contains("DoctoRelacionado"))
                            {
                                bool quitarDuplicadoB = quitarDuplicado(listBoxPagos, "Pago e Impuestos");
                                if (!quitarDuplicadoB)
                                {

                                    listBoxPagos.Items.Add("Pago e Impuestos");
                                }
                            }


                            if (band)
                            {
                                bool quitarDuplicadoB = quitarDuplicado(listBoxPagos, "Pago DoctoRelacionado");
                                if (!quitarDuplicadoB)
                                {

                                    listBoxPagos.Items.Add("Pago DoctoRelacionado");
                                }
                            }

                        }
                        // Removal by value matches the "Pagos---> " form the arrow button stores
                        // in the per-level list.
                        _listaColumnasPagosSeleccionadas.Remove("Pagos---> " + valueTemporal);
                        _listaColumnasPagosSeleccionadasParcial.Remove(valueTemporal);
                    }
                    else
                    {
                        String Value = listBoxSeleccionadas.Items[i].ToString();
                        _listaColumnasComprbanteSeleccionadas.Remove(Value);
                        var quitarDuplicadoB = quitarDuplicado(listBoxComprobante, Value);
                        if (!quitarDuplicadoB)
                        {
                            listBoxComprobante.Items.Add(Value);
                        }
                    }
                    listBoxSeleccionadas.Items.RemoveAt(i);
                }
                band = false;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves every invoice column into listBoxSeleccionadas, then every column of the level
        /// chosen in gunaComboBox1. Walking each source box from the end reverses its order: source
        /// [Año, Descripción] arrives as Descripción, then Año. Payment groups expand to their
        /// fields and set their flags, as the arrow button does.
        /// </summary>
        private void gunaButton4_Click(object sender, EventArgs e)
        {
            try
            {
                //listBoxComprobante..................
                for (int i = listBoxComprobante.Items.Count - 1; i >= 0; i--)
                {
                    // quitarDuplicado skips names already selected, but the name still leaves the
                    // source box and is still added to the invoice list.
                    String Value = listBoxComprobante.Items[i].ToString();
                    var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, Value);
                    if (!quitarDuplicadoB)
                    {
                        listBoxSeleccionadas.Items.Add(listBoxComprobante.Items[i].ToString());
                    }
                    _listaColumnasComprbanteSeleccionadas.Add(Value);
                    listBoxComprobante.Items.RemoveAt(i);

                }

                // With the placeholder level, only invoice columns move.
                if (!(gunaComboBox1.Text == "Selecciona un nivel..."))
                {

                    if (gunaComboBox1.Text == "Nivel Concepto")
                    {

                        for (int i = listBoxConcepto.Items.Count - 1; i >= 0; i--)
                        {
                            String Value = listBoxConcepto.Items[i].ToString();
                            String value1 = "Concepto---> " + Value;
                            var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, value1);
                            if (!quitarDuplicadoB)
                            {
                                listBoxSeleccionadas.Items.Add("Concepto---> " + Value);
                            }

                            listBoxConcepto.Items.RemoveAt(i);
                            _listaColumnasConcetposSeleccionadas.Add("Concepto---> " + Value);
                            _listaColumnasConcetposSeleccionadasParcial.Add(Value);
                        }

                    }

                    if (gunaComboBox1.Text == "Nivel Nómina")
                    {

                        for (int i = listBoxNomina.Items.Count - 1; i >= 0; i--)
                        {
                            String Value = listBoxNomina.Items[i].ToString();
                            String value1 = "Nómina---> " + Value;
                            var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, value1);
                            if (!quitarDuplicadoB)
                            {
                                listBoxSeleccionadas.Items.Add("Nómina---> " + Value);
                            }

                            listBoxNomina.Items.RemoveAt(i);
                            _listaColumnasNominaSeleccionadas.Add("Nómina---> " + Value);
                            _listaColumnasNominasSeleccionadasParcial.Add(Value);
                        }

                    }

                    if (gunaComboBox1.Text == "Nivel CFDI Relacionados")
                    {

                        for (int i = listBoxCFDIRelacionados.Items.Count - 1; i >= 0; i--)
                        {
                            String Value = listBoxCFDIRelacionados.Items[i].ToString();
                            String value1 = "CFDI Relacionados---> " + Value;
                            var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, value1);
                            if (!quitarDuplicadoB)
                            {
                                listBoxSeleccionadas.Items.Add("CFDI Relacionados---> " + Value);
                            }

                            listBoxCFDIRelacionados.Items.RemoveAt(i);
                            _listaColumnasCFDIRelacionadosSeleccionadas.Add("CFDI Relacionados---> " + Value);
                            _listaColumnasCFDIRelacionadosSeleccionadasParcial.Add(Value);
                        }

                    }

                    if (gunaComboBox1.Text == "Nivel Pagos")
                    {

                        for (int i = listBoxPagos.Items.Count - 1; i >= 0; i--)
                        {

                            String Value = listBoxPagos.Items[i].ToString();
                            // Value holds the text read before any removal, so after RemoveAt(i)
                            // the later ifs still compare that text, and each Value matches only
                            // one group.
                            if (Value == "Totales")
                            {
                                //Separar las columnas para obtenerlas por campo
                                string[] ColumnasPagos = PAGOS_TOTALES?.Split(',');

                                _IS_PAGOS_TOTALES = true;

                                foreach (var item in ColumnasPagos)
                                {

                                    String s = "Pagos---> " + "Totales " + item;
                                    var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, s);
                                    if (!quitarDuplicadoB)
                                    {
                                        listBoxSeleccionadas.Items.Add(s);
                                    }

                                    _listaColumnasPagosSeleccionadas.Add("Pagos---> " + "Totales " + item);
                                    _listaColumnasPagosSeleccionadasParcial.Add("Pagos---> "+"Totales " + item);
                                }
                                listBoxPagos.Items.RemoveAt(i);
                            }

                            if (Value == "Pago e Impuestos")
                            {
                                //Separar las columnas para obtenerlas por campo
                                string[] ColumnasPagos = PAGOS_PAGO?.Split(',');

                                _IS_PAGOS_PAGO = true;

                                foreach (var item in ColumnasPagos)
                                {
                                    String s = "Pagos---> " + "Pago " + item;
                                    var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, s);
                                    if (!quitarDuplicadoB)
                                    {
                                        listBoxSeleccionadas.Items.Add(s);
                                    }
                                    _listaColumnasPagosSeleccionadas.Add(s);
                                    _listaColumnasPagosSeleccionadasParcial.Add(s);
                                }
                                listBoxPagos.Items.RemoveAt(i);
                            }

                            if (Value == "Pago DoctoRelacionado")
                            {
                                //Separar las columnas para obtenerlas por campo
                                string[] ColumnasPagos = PAGOS_PAGO_DOCRELACIONADO?.Split(',');

                                _IS_PAGOS_PAGO_DOCRELACIONADO = true;

                                foreach (var item in ColumnasPagos)
                                {
                                    String s = "Pagos---> " + "Pago DoctoRelacionado " + item;
                                    var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, s);
                                    if (!quitarDuplicadoB)
                                    {
                                        listBoxSeleccionadas.Items.Add(s);
                                    }
                                    _listaColumnasPagosSeleccionadas.Add(s);
                                    _listaColumnasPagosSeleccionadasParcial.Add(s);
                                }
                                listBoxPagos.Items.RemoveAt(i);
                            }

                            if (Value == "Versión")
                            {
                                String value1 = "Pagos---> " + Value;
                                var quitarDuplicadoB = quitarDuplicado(listBoxSeleccionadas, value1);
                                if (!quitarDuplicadoB)
                                {
                                    listBoxSeleccionadas.Items.Add(value1);
                                }

                                listBoxPagos.Items.RemoveAt(i);
                                _listaColumnasPagosSeleccionadas.Add(value1);
                                _listaColumnasPagosSeleccionadasParcial.Add(value1);
                            }

                        }

                    }

                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks for confirmation and a name, then saves the current list box layout as a predefined
        /// report through GuardaReporteListaPredefinidos.
        /// </summary>
        private void gunaButton5_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("¿Estas seguro que deseas guardar este reporte en la lista de los predefinidos? "
          , "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dialogResult == DialogResult.Yes)
            {

                var guardarReporteForm = new GuardarReporteForm(_connection, _configuracion, null);
                new transparentBg(this, guardarReporteForm, true);
                if (DialogResult.Cancel != guardarReporteForm.DialogResult)
                {
                    _NOMBRE_REPORTE = guardarReporteForm.getNombreReporte();
                    GuardaReporteListaPredefinidos();
                }
            }
        }

        /// <summary>
        /// Selects the placeholder level, which fires gunaComboBox1_SelectedIndexChanged.
        /// </summary>
        public void loadLosNiveles()
        {
            if (gunaComboBox1.Items.Count > 0)
            {
                gunaComboBox1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shows the chosen level's column group at (12, 264), hides the others and sets the report
        /// level. When the selection already holds columns of another level, the chosen group and
        /// "Pasar todas las columnas" are disabled. Example: with "Pagos---&gt; Versión" selected,
        /// choosing Nivel Concepto shows the concept list disabled.
        /// </summary>
        private void gunaComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Taken before any visibility change; the checks below search it for other levels'
            // names. Some checks use the bare level word, e.g. "Nómina", so any entry containing
            // that word counts.
            ListaStringColumnasSeleccionadas = string.Join(",",
                listBoxSeleccionadas.Items.Cast<String>().ToList());

            if (gunaComboBox1.Text == "Nivel Concepto")
            {
                groupBox4.Visible = true;
                groupBox4.Location = new System.Drawing.Point(12, 264);
                groupBox5.Visible = false;
                groupBox11.Visible = false;
                groupBox5.Enabled = false;
                groupBox11.Enabled = false;
                groupBox14.Enabled = false;
                groupBox14.Visible = false;
                groupBox12.Visible = false;
                groupBox12.Text = "";
                groupBox12.Location = new System.Drawing.Point(12, 264);
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteConcepto;

                if (ListaStringColumnasSeleccionadas.Contains("Nómina") || ListaStringColumnasSeleccionadas.Contains("Pagos--->") || ListaStringColumnasSeleccionadas.Contains("CFDI Relacionados---> "))
                {
                    groupBox4.Enabled = false;
                    gunaButton4.Enabled = false;
                    groupBox14.Enabled = false;
                }
                else
                {
                    groupBox5.Enabled = true;
                    gunaButton4.Enabled = true;
                    groupBox4.Enabled = true;
                }
            }

            if (gunaComboBox1.Text == "Nivel Nómina")
            {
                groupBox5.Visible = true;
                groupBox5.Location = new System.Drawing.Point(12, 264);
                groupBox4.Visible = false;
                groupBox11.Visible = false;
                groupBox5.Enabled = true;
                groupBox11.Enabled = false;
                groupBox12.Visible = false;
                groupBox14.Enabled = false;
                groupBox14.Visible = false;
                groupBox12.Text = "";
                groupBox12.Location = new System.Drawing.Point(12, 264);
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteNomina;

                if (ListaStringColumnasSeleccionadas.Contains("Concepto") || ListaStringColumnasSeleccionadas.Contains("Pagos---> ") || ListaStringColumnasSeleccionadas.Contains("CFDI Relacionados---> "))
                {
                    groupBox5.Enabled = false;
                    gunaButton4.Enabled = false;
                    groupBox11.Enabled = false;
                    groupBox14.Enabled = false;
                }
                else
                {
                    groupBox5.Enabled = true;
                    gunaButton4.Enabled = true;
                }
            }

            if (gunaComboBox1.Text == "Nivel Pagos")
            {
                groupBox11.Visible = true;
                groupBox11.Location = new System.Drawing.Point(12, 264);
                groupBox4.Visible = false;
                groupBox5.Visible = false;
                groupBox5.Enabled = false;
                groupBox11.Enabled = true;
                groupBox12.Visible = false;
                groupBox14.Enabled = false;
                groupBox14.Visible = false;
                groupBox12.Text = "";
                groupBox12.Location = new System.Drawing.Point(12, 264);
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobantePagos;

                if (ListaStringColumnasSeleccionadas.Contains("Concepto") || ListaStringColumnasSeleccionadas.Contains("Nómina") || ListaStringColumnasSeleccionadas.Contains("CFDI Relacionados---> "))
                {
                    groupBox5.Enabled = false;
                    gunaButton4.Enabled = false;
                    groupBox11.Enabled = false;
                    groupBox14.Enabled = false;
                }
                else
                {
                    groupBox11.Enabled = true;
                    gunaButton4.Enabled = true;
                }
            }

            if (gunaComboBox1.Text == "Nivel CFDI Relacionados")
            {
                groupBox11.Visible = false;
                groupBox14.Visible = true;
                groupBox14.Location = new System.Drawing.Point(12, 264);
                groupBox4.Visible = false;
                groupBox5.Visible = false;
                groupBox5.Enabled = false;
                groupBox14.Enabled = true;
                groupBox12.Visible = false;
                groupBox12.Text = "";
                groupBox12.Location = new System.Drawing.Point(12, 264);
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobanteCFDIRelacionados;

                if (ListaStringColumnasSeleccionadas.Contains("Concepto") || ListaStringColumnasSeleccionadas.Contains("Nómina"))
                {
                    groupBox5.Enabled = false;
                    gunaButton4.Enabled = false;
                    groupBox14.Enabled = false;
                    groupBox14.Visible = true;
                }
                else
                {
                    groupBox14.Enabled = true;
                    gunaButton4.Enabled = true;
                }
            }

            // The placeholder shows the empty groupBox12 and drops back to the invoice level.
            if (gunaComboBox1.Text == "Selecciona un nivel...")
            {
                groupBox11.Visible = false;
                groupBox4.Visible = false;
                groupBox5.Visible = false;
                groupBox12.Visible = true;
                groupBox14.Visible = false;
                groupBox12.Text = "";
                groupBox12.Location = new System.Drawing.Point(12, 264);
                _TipoReportePersonalizado = TipoReportePersonalizado.NivelComprobante;
            }
        }

        //Formatos
        private void rbXlsx_CheckedChanged(object sender, EventArgs e)
        {
            // InitializeComponent sets rbXlsx.Checked before attaching this handler, so the
            // handler does not run at startup. _TipoFormatoReporte keeps its initial value until a
            // radio button changes or obtnerOtrosParametros sets XLSX.
            if (rbXlsx.Checked)
            {
                // Both buttons sit in groupBox15, so checking one already unchecks the other, and
                // these assignments usually find the value already set. Either handler ends with
                // the format matching the checked button.
                rbCsv.Checked = false;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
            else
            {
                rbCsv.Checked = true;
                _TipoFormatoReporte = TipoFormatoReporte.CSV;
            }
        }

        private void rbCsv_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCsv.Checked)
            {
                rbXlsx.Checked = false;
                _TipoFormatoReporte = TipoFormatoReporte.CSV;
            }
            else
            {
                rbXlsx.Checked = true;
                _TipoFormatoReporte = TipoFormatoReporte.XLSX;
            }
        }
    }
}
