/*
 * Edits the CFDI blocking settings held in the shared configuration object: which RFCs are
 * blocked, which voucher types are blocked, and whether issued or received movements are blocked.
 * On Load the control points Bloqueo at configuracion.Bloqueo and maps each stored value onto a
 * checkbox and a matching private flag. It then lets comportamiento enable or grey out the groups
 * according to cbActivar, and fills the two RFC lists from the company service and the decrypted
 * stored list. Each type or movement checkbox writes a value back into Bloqueo and saves the whole
 * configuration at once. cbActivar and the arrow buttons only change memory and rely on the save
 * hooked to the parent form's closing.
 */
using Bunifu.Framework.UI;
using Common.DataBases;
using Negocio.src.Servicio.Empresas_;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Negocio;

namespace TalleVex.src.Formularios.Configuraciones
{
    public partial class CUBloqueo : UserControl
    {
        /// <summary>
        /// Built once in the constructor with a connection from getConection; loadEmpresasAsync
        /// uses it to list every company.
        /// </summary>
        private EmpresasService _empresasService;
        /// <summary>
        /// Each flag mirrors its checkbox and is set by the matching loader or OnChange handler;
        /// comportamiento reads the flags to choose whether a box's checked colour is green or
        /// grey.
        /// </summary>
        private bool _isNomina = false;
        private bool _isIngreso = false;
        private bool _isEgreso = false;
        private bool _isPago = false;
        private bool _isTraslado = false;
        private bool _isRetencion = false;
        private bool _isImpuestosRetenidosIVA = false;
        private bool _isRecibido = false;
        private bool _isEmitido = false;
        /// <summary>
        /// Same grey as the designer's off colour, so a checked box painted with it looks
        /// unchecked; COLOR_VERDE matches the designer's default checked colour.
        /// </summary>
        private Color COLOR_GRIS = Color.FromArgb(132, 135, 140);
        private Color COLOR_VERDE = Color.FromArgb(51, 205, 117);
        /// <summary>
        /// Field initialisers run before the constructor body, so this shared configuration is
        /// already set when the constructor calls getConection.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// Null until Load assigns it; the OnChange handlers and arrow buttons dereference it, so
        /// they depend on Load having run first.
        /// </summary>
        public Common.src.Model.Configuraciones.Bloqueo Bloqueo { get; set; }
        public CUBloqueo()
        {
            InitializeComponent();
            _empresasService = new EmpresasService(getConection(), configuracion, null, null);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private async void CUBloqueo_Load(object sender, EventArgs e)
        {
            // The OnChange handlers and both arrow buttons write through Bloqueo, the same object as
            // configuracion.Bloqueo; what the window shows is saved when it closes.
            Bloqueo = configuracion.Bloqueo;
            // ParentForm must be non-null here, so the control has to sit on a form before it
            // loads; the save runs on every FormClosing, before the close is final.
            ParentForm.FormClosing += (s, a) => saveConfig();
            // Order matters: loadCheck sets the flags and boxes, cbActivar included, before
            // comportamiento reads them to enable the groups and pick colours.
            loadCheck();
            comportamiento();            
            // Awaited last, so the checkboxes are already set up while the company list is still
            // being fetched.
            await loadEmpresasAsync();
        }

        //Metodo para abrir conexion
        public DbConnection getConection()
        {
            // GestorBd is a text setting; it is parsed into a TypeDB so DBConnection.GetConnection
            // receives the database kind as an enum value.
            Common.Enum.TypeDB TipoBd = Common.Enum.TypeDBParse.TypeDbParseStringToObject(this.configuracion.Server.GestorBd);
            DbConnection conexion = DBConnection.GetConnection(this.configuracion,TipoBd);            
            return conexion;
        }

        public void loadCheck()
        {
            // Each loader reads one stored value from configuracion.Bloqueo; loadActivar only sets
            // cbActivar and the group state, and comportamiento later sets the group state again
            // and also the colours.
            loadCheckIngreso();
            loadCheckEgreso();
            loadCheckTraslado();
            loadCheckNomina();
            loadCheckPago();
            loadActivar();
            loadCheckImpuestosReteniosIVA();
            loadCheckMovimiento();
            loadCheckRetencion();
        }

        public void loadCheckIngreso() 
        {
            
            // Three-way mapping: the TRUE constant checks the box, the FALSE constant unchecks it,
            // and any other value, a missing one included, also checks it, so blocking is the
            // default. Egreso, Nomina, Traslado, Retencion and Pago follow the same rule.
            if (configuracion.Bloqueo.Ingreso == Common.src.Clave.SeguridadComprobante.INGRESO_TRUE)
            {
                cbIngreso.Checked = true;
                _isIngreso = true;
            }
            else if (configuracion.Bloqueo.Ingreso == Common.src.Clave.SeguridadComprobante.INGRESO_FALSE)
            {
                cbIngreso.Checked = false;
                _isIngreso = false;
            }
            else
            {
                _isIngreso = true;
                cbIngreso.Checked = true;
            }
        }

        public void loadCheckImpuestosReteniosIVA()
        {
            // Uses the literal strings written by cbImpuestosRetenidosIVA_OnChange; string == is
            // case-sensitive, so "True" falls to the default branch and checks the box.
            if (configuracion.Bloqueo.IsImpuestosRetenidosIVA == "true")
            {
                cbImpuestosRetenidosIVA.Checked = true;
                _isImpuestosRetenidosIVA = true;
            }
            else if (configuracion.Bloqueo.IsImpuestosRetenidosIVA == "false")
            {
                cbImpuestosRetenidosIVA.Checked = false;
                _isImpuestosRetenidosIVA = false;
            }
            else
            {
                cbImpuestosRetenidosIVA.Checked = true;
                _isImpuestosRetenidosIVA = true;
            }
        }

        public void loadCheckEgreso()
        {
            if (configuracion.Bloqueo.Egreso == Common.src.Clave.SeguridadComprobante.EGRESO_TRUE)
            {
                cbEgreso.Checked = true;
                _isEgreso = true;
            }
            else if (configuracion.Bloqueo.Egreso == Common.src.Clave.SeguridadComprobante.EGRESO_FALSE)
            {
                cbEgreso.Checked = false;
                _isEgreso = false;
            }
            else
            {
                _isEgreso = true;
                cbEgreso.Checked = true;
            }            
        }

        public void loadCheckMovimiento() 
        {
            // Unlike the other loaders there is no false or default branch: a box stays unchecked
            // from the designer unless its stored value is the TRUE constant. If both are stored
            // as TRUE, both boxes end up checked, even though the handlers keep them exclusive.
            if (configuracion.Bloqueo.IsEmitido == Common.src.Clave.SeguridadComprobante.EMITIDO_TRUE)
            {
                cbEmitido.Checked = true;
                _isEmitido = true;
            }

            if (configuracion.Bloqueo.IsRecibido == Common.src.Clave.SeguridadComprobante.RECIBIDO_TRUE)
            {
                cbRecibido.Checked = true;
                _isRecibido = true;
            }
        }

        public void loadCheckNomina()
        {
            if (configuracion.Bloqueo.Nomina == Common.src.Clave.SeguridadComprobante.NOMINA_TRUE)
            {
                cbNomina.Checked = true;
                _isNomina = true;
            }
            else if (configuracion.Bloqueo.Nomina == Common.src.Clave.SeguridadComprobante.NOMINA_FALSE)
            {
                _isNomina = false;
                cbNomina.Checked = false;
            }
            else
            {
                _isNomina = true;
                cbNomina.Checked = true;
            }
            
        }

        public void loadActivar()
        {
            // A value matching neither constant changes nothing here and leaves cbActivar
            // unchecked from the designer; comportamiento then stores ISFALSE and disables the
            // groups, so such a value becomes ISFALSE in memory.
            if (configuracion.Bloqueo.IsActivar == Common.src.Clave.SeguridadComprobante.ISTRUE)
            {
                gbEmpresas.Enabled = true;
                gbTipoComprobante.Enabled = true;
                gbMovimiento.Enabled = true;
                cbActivar.Checked = true;
            }
            else if (configuracion.Bloqueo.IsActivar == Common.src.Clave.SeguridadComprobante.ISFALSE)
            {
                cbActivar.Checked = false;
                gbEmpresas.Enabled = false;
                gbTipoComprobante.Enabled = false;
                gbMovimiento.Enabled = false;
            }
        }

        public void loadCheckTraslado()
        {
            if (configuracion.Bloqueo.Traslado == Common.src.Clave.SeguridadComprobante.TRASLADO_TRUE)
            {
                cbTraslado.Checked = true;
                _isTraslado = true;
            }
            else if (configuracion.Bloqueo.Traslado == Common.src.Clave.SeguridadComprobante.TRASLADO_FALSE)
            {
                cbTraslado.Checked = false;
                _isTraslado = false;
            }
            else
            {
                cbTraslado.Checked = true;
                _isTraslado = true;
            }
            
        }

        public void loadCheckRetencion()
        {
            if (configuracion.Bloqueo.Retencion == Common.src.Clave.SeguridadComprobante.RETENCION_TRUE)
            {
                cbRetencion.Checked = true;
                _isRetencion = true;
            }
            else if (configuracion.Bloqueo.Retencion == Common.src.Clave.SeguridadComprobante.RETENCION_FALSE)
            {
                cbRetencion.Checked = false;
                _isRetencion = false;
            }
            else
            {
                cbRetencion.Checked = true;
                _isRetencion = true;
            }
        }

        public void loadCheckPago()
        {
           if (configuracion.Bloqueo.Pago == Common.src.Clave.SeguridadComprobante.PAGO_TRUE)
            {
                cbPago.Checked = true;
                _isPago = true;
            }
            else if (configuracion.Bloqueo.Pago == Common.src.Clave.SeguridadComprobante.PAGO_FALSE)
            {
                cbPago.Checked = false;
                _isPago = false;
            }
            else
            {
                cbPago.Checked = true;
                _isPago = true;
            }
        }

        private async Task cargarEmpresas()
        {
            // Only clears the two lists; with no await inside it runs synchronously and returns a
            // completed task.
            ListBoxCarpetasNoUsadas.Items.Clear();
            ListBoxCarpetasUsadas.Items.Clear();
        }

        private async Task loadEmpresasAsync()
        {
            ListBoxCarpetasNoUsadas.Items.Clear();
            ListBoxCarpetasUsadas.Items.Clear();
            // The stored list is encrypted; decrypted, it is the comma-separated RFC text that
            // ButtonDerecha_Click and ButtonIzquierda_Click build before encrypting.
            string carpetasUsadas = Common.src.Utilerias.Security.EncryptAESHelp.DecryptKey(configuracion.Bloqueo.EmpresasUsadas);
            // Awaited from the UI event, so the list boxes are filled back on the UI thread once
            // the call completes.
            IEnumerable<Common.src.Model.EmpresaModel> listadoEmpresas = await _empresasService.getAllAsync();
            if (listadoEmpresas != null)
            {
                foreach (Common.src.Model.EmpresaModel empresa in listadoEmpresas)
                {
                    // This is a substring search over the whole joined text, not a per-item match:
                    // with "AAA1,BBB2" stored, an RFC "BBB" is also kept out of the unused list.
                    if (!carpetasUsadas.Contains(empresa.RFC))
                    {
                        ListBoxCarpetasNoUsadas.Items.Add(empresa.RFC);
                    }
                }
            }
            // The used list comes only from the stored text, so an RFC stored there but no longer
            // returned by the service still shows as in use.
            if (carpetasUsadas != null)
            {
                var splitCarpetasUsadas = carpetasUsadas.Split(',');
                if (splitCarpetasUsadas.Length > 0)
                {
                    foreach (var carpeta in splitCarpetasUsadas)
                    {
                        // Skips empty pieces: an empty stored list splits into one empty piece and
                        // leaves the list empty, and "A,,B" yields A and B.
                        if (carpeta != "")
                        {
                            ListBoxCarpetasUsadas.Items.Add(carpeta);
                        }
                    }
                }
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void cbEmpresaTodos_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        public void saveConfig()
        {
            // A new service is created on each call and saves the whole configuracion object, not
            // just Bloqueo, so anything else changed in that shared object is written too.
            Negocio.src.Contratos.ConfiguracionData.IConfiguracionService configuracionService = new Negocio.src.Servicio.ConfiguracionData.ConfiguracionService();
            configuracionService.save(configuracion);
        }

        private void cbIngreso_OnChange(object sender, EventArgs e)
        {
            // Green is set again because comportamiento may have greyed the checked colour while
            // the box was unchecked or blocking was off. When unchecked, the colour is left alone,
            // since it only shows once the box is checked.
            if (cbIngreso.Checked)
            {
                Bloqueo.Ingreso = Common.src.Clave.SeguridadComprobante.INGRESO_TRUE;
                _isIngreso = true;
                cbIngreso.CheckedOnColor = COLOR_VERDE;
            }
            else
            {
                Bloqueo.Ingreso = Common.src.Clave.SeguridadComprobante.INGRESO_FALSE;
                _isIngreso = false;
            }
            // Saves on every toggle, unlike cbActivar and the arrow buttons, whose changes wait
            // for the close save or the next toggle.
            saveConfig();
        }


        private void cbEgreso_OnChange(object sender, EventArgs e)
        {
            // Same pattern as cbIngreso_OnChange, using the Egreso constants that loadCheckEgreso
            // reads.
            if (cbEgreso.Checked)
            {
                Bloqueo.Egreso = Common.src.Clave.SeguridadComprobante.EGRESO_TRUE;
                _isEgreso = true;
                cbEgreso.CheckedOnColor = COLOR_VERDE;
            }
            else
            {
                Bloqueo.Egreso = Common.src.Clave.SeguridadComprobante.EGRESO_FALSE;
                _isEgreso = false;
            }
            saveConfig();
        }

        private void cbTraslado_OnChange(object sender, EventArgs e)
        {
            // Same pattern for Traslado; its value is saved at once.
            if (cbTraslado.Checked)
            {
                Bloqueo.Traslado = Common.src.Clave.SeguridadComprobante.TRASLADO_TRUE;
                _isTraslado = true;
                cbTraslado.CheckedOnColor = COLOR_VERDE;
            }
            else
            {
                Bloqueo.Traslado = Common.src.Clave.SeguridadComprobante.TRASLADO_FALSE;
                _isTraslado = false;
            }
            saveConfig();
        }

        private void bunifuCustomLabel3_Click(object sender, EventArgs e)
        {

        }

        private void cbNomina_OnChange(object sender, EventArgs e)
        {
            // Same pattern for Nomina; the flag keeps comportamiento's colour choice in step with
            // the box.
            if (cbNomina.Checked)
            {
                Bloqueo.Nomina = Common.src.Clave.SeguridadComprobante.NOMINA_TRUE;
                _isNomina = true;
                cbNomina.CheckedOnColor = COLOR_VERDE;
            }
            else
            {
                Bloqueo.Nomina = Common.src.Clave.SeguridadComprobante.NOMINA_FALSE;
                _isNomina = false;
            }
            saveConfig();
        }


        private void cbPago_OnChange(object sender, EventArgs e)
        {
            // Same pattern for Pago, with the constants loadCheckPago compares against.
            if (cbPago.Checked)
            {
                
                Bloqueo.Pago = Common.src.Clave.SeguridadComprobante.PAGO_TRUE;
                _isPago=true;
                cbPago.CheckedOnColor = COLOR_VERDE;                
            }
            else
            {
                Bloqueo.Pago = Common.src.Clave.SeguridadComprobante.PAGO_FALSE;
                _isPago = false;
            }
            saveConfig();
        }

        private void cbActivar_OnChange(object sender, EventArgs e)
        {
            // Does not call saveConfig; the IsActivar value that comportamiento writes is stored
            // with the next checkbox save or on close.
            comportamiento();
        }

        private void comportamiento() 
        {

            // Also writes IsActivar from cbActivar.Checked, so the call from Load stores back
            // whatever loadActivar displayed.
            if (cbActivar.Checked)
            {
                configuracion.Bloqueo.IsActivar = Common.src.Clave.SeguridadComprobante.ISTRUE;
                gbEmpresas.Enabled = true;
                gbTipoComprobante.Enabled = true;
                gbMovimiento.Enabled = true;

                //sección para cambiar el color del activado del cbox segun haya habido uno desactivado
                if (_isNomina)
                {
                    cbNomina.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbNomina.CheckedOnColor = COLOR_GRIS;
                }

                // With blocking on, a box whose flag is false gets a grey checked colour; for
                // example, with _isPago false cbPago turns grey, and checking it later makes
                // cbPago_OnChange set green again.
                if (_isIngreso)
                {
                    cbIngreso.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbIngreso.CheckedOnColor = COLOR_GRIS;
                }

                if (_isEgreso)
                {
                    cbEgreso.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbEgreso.CheckedOnColor = COLOR_GRIS;
                }

                if (_isPago)
                {
                    cbPago.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbPago.CheckedOnColor = COLOR_GRIS;
                }

                if (_isTraslado)
                {
                    cbTraslado.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbTraslado.CheckedOnColor = COLOR_GRIS;
                }

                if (_isRetencion)
                {
                    cbRetencion.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbRetencion.CheckedOnColor = COLOR_GRIS;
                }

                if (_isEmitido)
                {
                    cbEmitido.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbEmitido.CheckedOnColor = COLOR_GRIS;
                }

                if (_isRecibido)
                {
                    cbRecibido.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbRecibido.CheckedOnColor = COLOR_GRIS;
                }

                if (_isImpuestosRetenidosIVA)
                {
                    cbImpuestosRetenidosIVA.CheckedOnColor = COLOR_VERDE;
                }
                else
                {
                    cbImpuestosRetenidosIVA.CheckedOnColor = COLOR_GRIS;
                }
            }
            else
            {
                configuracion.Bloqueo.IsActivar = Common.src.Clave.SeguridadComprobante.ISFALSE;
                gbEmpresas.Enabled = false;
                gbTipoComprobante.Enabled = false;
                gbMovimiento.Enabled = false;

                // Greys the checked colour of five boxes directly, so while blocking is off a
                // checked box looks like an unchecked one, and the disabled groups keep the boxes
                // from being toggled.
                cbNomina.CheckedOnColor = COLOR_GRIS;
                cbIngreso.CheckedOnColor = COLOR_GRIS;
                cbEgreso.CheckedOnColor = COLOR_GRIS;
                cbNomina.CheckedOnColor = COLOR_GRIS;
                cbTraslado.CheckedOnColor = COLOR_GRIS;
                cbPago.CheckedOnColor = COLOR_GRIS;


                // Repeats the greying for flagged boxes. For cbRetencion, cbEmitido, cbRecibido
                // and cbImpuestosRetenidosIVA this is the only greying, and an unchecked one keeps
                // a colour that is not shown anyway.
                if (_isNomina)
                {
                    cbNomina.CheckedOnColor = COLOR_GRIS;
                }

                if (_isIngreso)
                {
                    cbIngreso.CheckedOnColor = COLOR_GRIS;
                }

                if (_isEgreso)
                {
                    cbEgreso.CheckedOnColor = COLOR_GRIS;
                }

                if (_isPago)
                {
                    cbPago.CheckedOnColor = COLOR_GRIS;
                }

                if (_isTraslado)
                {
                    cbTraslado.CheckedOnColor = COLOR_GRIS;
                }

                if (_isRetencion)
                {
                    cbRetencion.CheckedOnColor = COLOR_GRIS;
                }

                if (_isEmitido)
                {
                    cbEmitido.CheckedOnColor = COLOR_GRIS;
                }

                if (_isRecibido)
                {
                    cbRecibido.CheckedOnColor = COLOR_GRIS;
                }

                if (_isImpuestosRetenidosIVA)
                {
                    cbImpuestosRetenidosIVA.CheckedOnColor = COLOR_GRIS;
                }
            }
        }

        private void gbTipoComprobante_Enter(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void ButtonDerecha_Click(object sender, EventArgs e)
        {
            // conteo marks the first item so commas go only between RFCs: items A and B give
            // "A,B", and an empty list gives an empty string.
            int conteo = 1;
            string empresasin = "";
            try
            {
                // Add comes before Remove because SelectedItem is read for both; once the item is
                // removed the selection no longer points at it.
                if (ListBoxCarpetasNoUsadas.SelectedIndex > -1)
                {
                    ListBoxCarpetasUsadas.Items.Add(ListBoxCarpetasNoUsadas.SelectedItem);
                    ListBoxCarpetasNoUsadas.Items.Remove(ListBoxCarpetasNoUsadas.SelectedItem);
                }
                // The whole used list is encoded again on every click, even when nothing was
                // selected.
                foreach (var elemento in ListBoxCarpetasUsadas.Items)
                {
                    if (conteo == 1)
                    {
                        empresasin = empresasin + elemento;
                    }
                    else
                    {
                        empresasin = empresasin + "," + elemento;
                    }
                    conteo++;
                }
                // Stored encrypted in the shared object only; it is persisted by a later
                // saveConfig, such as the close save.
                Bloqueo.EmpresasUsadas = Common.src.Utilerias.Security.EncryptAESHelp.EncryptKey(empresasin);
            }
            catch (Exception ex)
            {
                // Logged through LogError with the LOG_INFO type and otherwise swallowed, so the
                // lists may already have changed while EmpresasUsadas keeps its previous value.
                Common.Loggin.LoggerService.LogError("Error en la exportacion de lado derecho. " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        private void ButtonIzquierda_Click(object sender, EventArgs e)
        {
            int conteo = 1;
            string empresasIn = "";
            try
            {
                if(ListBoxCarpetasUsadas.SelectedIndex > -1)
                {
                    ListBoxCarpetasNoUsadas.Items.Add(ListBoxCarpetasUsadas.SelectedItem);
                    ListBoxCarpetasUsadas.Items.Remove(ListBoxCarpetasUsadas.SelectedItem);
                }
                // Rebuilt from the used list after the removal, so the RFC moved back to the
                // unused side drops out of the stored text.
                foreach (var elemento in ListBoxCarpetasUsadas.Items)
                {
                    if (conteo == 1)
                    {
                        empresasIn = empresasIn + elemento;
                    }
                    else
                    {
                        empresasIn = empresasIn + "," + elemento;
                    }
                    conteo++;
                }
                Bloqueo.EmpresasUsadas = Common.src.Utilerias.Security.EncryptAESHelp.EncryptKey(empresasIn);
            }
            catch(Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en la exportacion de lado izquierdo. " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        private void ListBoxCarpetasNoUsadas_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cbImpuestosRetenidosIVA_OnChange(object sender, EventArgs e)
        {
            if (cbImpuestosRetenidosIVA.Checked)
            {
                _isImpuestosRetenidosIVA = true;
                Bloqueo.IsImpuestosRetenidosIVA = "true";
                cbImpuestosRetenidosIVA.CheckedOnColor = COLOR_VERDE;
            }
            else
            {
                Bloqueo.IsImpuestosRetenidosIVA = "false";
                _isImpuestosRetenidosIVA = false;
            }
            saveConfig();
        }

        private void cbEmitido_OnChange(object sender, EventArgs e)
        {
            // Checking Emitido stores Recibido as false and unchecks cbRecibido, so the two
            // movement directions stay exclusive; unchecking stores both as false and also
            // unchecks cbRecibido.
            if (cbEmitido.Checked)
            {
                Bloqueo.IsEmitido = Common.src.Clave.SeguridadComprobante.EMITIDO_TRUE;
                Bloqueo.IsRecibido = Common.src.Clave.SeguridadComprobante.RECIBIDO_FALSE;
                _isEmitido = true;
                cbEmitido.CheckedOnColor = COLOR_VERDE;
                _isRecibido = false;
                cbRecibido.Checked = false;
            }
            else
            {
                Bloqueo.IsEmitido = Common.src.Clave.SeguridadComprobante.EMITIDO_FALSE;
                Bloqueo.IsRecibido = Common.src.Clave.SeguridadComprobante.RECIBIDO_FALSE;
                _isEmitido = false;
                cbRecibido.Checked = false;
                _isRecibido = false;
            }
            saveConfig();
        }

        private void cbRecibido_OnChange(object sender, EventArgs e)
        {
            // Mirror of cbEmitido_OnChange: checking Recibido clears Emitido and unchecks
            // cbEmitido, and unchecking leaves neither direction selected.
            if (cbRecibido.Checked)
            {
                Bloqueo.IsRecibido = Common.src.Clave.SeguridadComprobante.RECIBIDO_TRUE;
                _isRecibido = true;
                cbRecibido.CheckedOnColor = COLOR_VERDE;
                _isEmitido = false;
                cbEmitido.Checked = false;
                Bloqueo.IsEmitido = Common.src.Clave.SeguridadComprobante.EMITIDO_FALSE;
            }
            else
            {
                Bloqueo.IsRecibido = Common.src.Clave.SeguridadComprobante.RECIBIDO_FALSE;
                Bloqueo.IsEmitido = Common.src.Clave.SeguridadComprobante.RECIBIDO_FALSE;
                _isRecibido = false;
                cbEmitido.Checked = false;
                _isEmitido = false;
            }
            saveConfig();
        }

        private void cbRetencion_OnChange(object sender, EventArgs e)
        {
            if (cbRetencion.Checked)
            {
                // Writes the constants loadCheckRetencion reads, and like the other type boxes
                // saves at once.
                Bloqueo.Retencion = Common.src.Clave.SeguridadComprobante.RETENCION_TRUE;
                _isRetencion = true;
                cbRetencion.CheckedOnColor = COLOR_VERDE;
            }
            else
            {
                Bloqueo.Retencion = Common.src.Clave.SeguridadComprobante.RETENCION_FALSE;
                _isRetencion = false;
            }
            saveConfig();
        }
    }
}
