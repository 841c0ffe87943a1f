/*
 * Shows employees in a paged, sortable and searchable ListView, and runs deletes, blacklist
 * lookups and reports on them. Every reload goes through bwEmpleados. Handlers first change the
 * shared search object _paremetros and the paging fields NPag_SAT, NDesdeSAT, NFilasPaginaSAT and
 * SqlDescAscTodos, then start the worker. DoWork fetches one page into _empleadosModel on a
 * background thread, and the completion handler, back on the UI thread, recomputes the page count
 * and writes the rows. Each start is guarded by IsBusy, so a trigger that arrives during a load is
 * dropped; search text is the exception and is parked in busquedaPendiente, then replayed when the
 * load ends. The Load handler has to run before the others, since it reads the contract
 * credentials for blacklist queries and creates _paremetros, which almost every handler
 * dereferences.
 */
using AccesoDatos.src.Contratos.Catalogos;
using Bunifu.Framework.UI;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Catalogos;
using Common.src.Model.DrariVex;
using Common.src.Model.Parametros;
using TalleVex.src.Formularios.Colores;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Formularios.Reporteador;
using TalleVex.src.Impl.FormReporte;
using TalleVex.src.Impl.FormReporte.ListViewItemCollection;
using TalleVex.src.Impl.FormReporte.ListViewItemProcesar.Catalogos.Empleados;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Contratos.BlackList;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Servicio.BlackList;
using Guna.UI.WinForms;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Servicio.DrariVex;
using Negocio.src.Servicio.Empresas_;
using Reporteador.src;
using Reporteador.src.Impl;
using Reporteador.src.Impl.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using WSISO.src.Impl;
using Negocio;
using IContainer = System.ComponentModel.IContainer;

namespace TalleVex.src.Formularios.Catalogos
{
    /// <summary>
    /// Formulario para el listado de los empleados
    /// </summary>
    public partial class FormEmpleadosCatalogos : Form
    {
        #region Eventos de Catalogo
        // para cambiar el tamaño del formulario
        private int _ancho;
        private int _alto;


        //creamos un singleton para el Objeto proveedores
        private EmpresasService _empresas;

        //Creamos el objeto paremetros
        private ParametrosBusquedaSQL _paremetros;

        //variables temporales
        private int NPag_SAT = 1, NDesdeSAT = 0, NFilasPaginaSAT = 100, NReg_SAT = 100;
        /// <summary>
        /// Toggle state for the advanced search box. It is 0 while the box is hidden and holds the
        /// form height while the box is shown, so the show/hide handlers compare it with Height to
        /// decide which way to switch.
        /// </summary>
        private int inMemoryRisazeTodos = 0;
        private bool primero = false;

        //Es para cambiar el class de los bullets en el form de empleados
        private int countListadoEmpleado = 1;

        // Texto de búsqueda que llegó mientras había una carga en curso
        private string busquedaPendiente = null;


        //Singleton de empleado
        private readonly IDbConnection _connection;
        /// <summary>
        /// Either the service passed to the constructor or one built on the same connection. Every
        /// count, page, delete and blacklist list query in this form goes through it.
        /// </summary>
        private readonly IEmpleadoService _empleadoService;
        /// <summary>
        /// Page last loaded by findAllProveedores on the worker thread. readProvedoresViewAsync
        /// reads it on the UI thread only from the completion handler, after the worker has
        /// finished, so writer and reader never overlap.
        /// </summary>
        private IEnumerable<EmpleadoModel> _empleadosModel;


        //Variables de Configuración
        private IAutenticacionService _autenticacionService;
        /// <summary>
        /// Used only when the licence type is ISO, to request and then read the ID and Key sent
        /// with each blacklist query.
        /// </summary>
        private Negocio.src.Servicio.Auth.ISO.IKeyISOService _keyISOService;


        /// <summary>
        /// Direction toggle flipped by every column click. false goes with "DESC " and true with
        /// "ASC ".
        /// </summary>
        private bool invertirTodos = false;
        /// <summary>
        /// Passed as-is to getAllWhereAsync as the sort direction, trailing space included. The
        /// first load is descending.
        /// </summary>
        private string SqlDescAscTodos = "DESC ";

        /// <summary>
        /// Read from Startup.Configuracion when the form is built. This field is what the
        /// blacklist, proxy and report code read. The constructor's configuracion parameter shadows
        /// it inside the constructor and goes only to the services created there.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion configuracion = Startup.Configuracion;

        /// <summary>
        /// Contract RFC and password sent with every blacklist query. They stay empty until
        /// loadAutenticacion fills them from the first stored authentication record during Load.
        /// </summary>
        string RFC_CONTRATACION = "";
        string PASSWORD_CONTRATACION = "";
        // inicio de eventos
        /// <summary>
        /// Es el constructor de la clase
        /// </summary>
        /// <param name="connection">el connection a la base de datos</param>
        /// <param name="configuracion">la configuracion del sistema</param>
        /// <param name="empleadoService">El servicio para comunicarte con el repositorio de los empleados</param>
        public FormEmpleadosCatalogos(
            IDbConnection connection,
            Common.src.Model.Configuraciones.Configuracion configuracion,
            IEmpleadoService empleadoService = null)
        {
            // Creates the controls and the worker before the services are assigned. No service
            // creation below touches a control.
            InitializeComponent();

            _connection = connection;
            // A caller can inject its own employee service; otherwise one is built on the given
            // connection and configuration.
            _empleadoService = empleadoService ?? new EmpleadoService(connection, configuracion);
            // The company, authentication and ISO key services are always built here on the same
            // connection and the constructor's configuration, with no way to inject them.
            _empresas = new EmpresasService(connection, configuracion);
            _autenticacionService = new AutenticacionService(_connection, configuracion);
            _keyISOService = new Negocio.src.Servicio.Auth.ISO.KeyISOService(connection, configuracion);

        }

        /// <summary>
        /// Loads one page of employees into _empleadosModel using the current filters, offset
        /// NDesdeSAT and direction SqlDescAscTodos. The procedencia is set on every call because
        /// selectReporteador switches the same object to Catalogo. It runs on the worker thread,
        /// so it must not touch controls.
        /// </summary>
        public async Task findAllProveedores()
        {
            //Creamos el parametrobusqueda sql
            _paremetros.TipoProcedencia = TipoProcedencia.CatalogoEmpleados;
            
            //Usamos la variable ya inicializada,
            _empleadosModel = await _empleadoService.getAllWhereAsync(_paremetros, NDesdeSAT, NFilasPaginaSAT, SqlDescAscTodos);

        }

        /// <summary>
        /// Runs synchronously on the UI thread from the completion handler. It hands the page that
        /// findAllProveedores loaded to ListViewEmpleado, which writes the rows into lwProveedores.
        /// countListadoEmpleado is passed through unchanged.
        /// </summary>
        public void readProvedoresViewAsync()
        {
            //Agregamos los proveedores
            IListViewEmpleado empleadoItem = new ListViewEmpleado();

            empleadoItem.read(lwProveedores, _empleadosModel, countListadoEmpleado);
        }

        /// <summary>
        /// Solo se utiliza para la paginación de los proveedores
        /// </summary>
        public void SetearNumericUpDown_Proveedores()
        {
            // Local only, so the page count survives only as NumericUpDown2SAT.Maximum, which the
            // next and last page buttons read back.
            int maximo = 0;
            // Any failure, including the count query itself, is logged and leaves the pager and
            // label as they were.
            try
            {
                //we create the call of NReg
                int nRegistros = _empleadoService.count(_paremetros);

                // Ceiling division by the page size. With NReg_SAT at 100, 250 records give 250 /
                // 100 = 2 with remainder 50, so maximo becomes 3; exactly 200 records give 2 with
                // no remainder and stay at 2.
                int num = nRegistros;
                var den = NReg_SAT;
                //use the same of tranfers
                maximo = num / den;
                if (num % den > 0)
                {
                    maximo++;
                }

                //if the maximo is not greater than zero
                if (maximo <= 0)
                {
                    //then the maximum and the value is up to one
                    NumericUpDown2SAT.Maximum = 1;
                    // With no matching records the pager is pinned to page 1 of 1. This also
                    // respects the Minimum of 1 set in the designer.
                    NumericUpDown2SAT.Value = 1;

                    maximo = 1;
                }

                else
                {
                    //assigned the maximum of the albums in pages
                    NumericUpDown2SAT.Maximum = maximo;
                    // Maximum is assigned before Value so that Value is checked against the new
                    // range. NumericUpDown rejects a Value above Maximum with
                    // ArgumentOutOfRangeException, which lands in the catch below.
                    NumericUpDown2SAT.Value = NPag_SAT;
                }
                // Configuramos las etiquetas de la paginas

                int Reg_Visibles_Desde = 0, Reg_Visibles_Hasta = 0;

                // The visible range comes only from NReg_SAT and NPag_SAT, not from the record
                // count. Page 1 gives 0 - 100, and page 3 of 250 records reads "200 - 300 de 250".
                Reg_Visibles_Desde = Reg_Visibles_Desde + NReg_SAT * (NPag_SAT - 1);
                Reg_Visibles_Hasta = Reg_Visibles_Hasta + NReg_SAT * NPag_SAT;

                LabelPaginas_SAT.Text = Reg_Visibles_Desde.ToString() + " - " + Reg_Visibles_Hasta.ToString() + " de " + nRegistros.ToString();
            }

            catch (Exception m)
            {
                // Only logged. The user sees no message, and the caller still goes on to draw the
                // loaded rows.
                LoggerService.LogError("Error en el enpaginado " + m.Message);
            }


        }




        /// <summary>
        /// Empties only the rows on screen. Filters and paging are untouched, so callers that want
        /// fresh data start the worker afterwards.
        /// </summary>
        public void clear()
        {
            lwProveedores.Items.Clear();
        }


        /// <summary>
        /// Deletes the one selected employee after a Yes/No confirmation, identified by its RFC,
        /// then asks for a reload of the current page.
        /// </summary>
        public void delete()
        {
            try
            {
                //Cuenta cuantos registros hay seleccionados en el listado
                if (lwProveedores.SelectedItems.Count > 0) // Si hay seleccionado en la tabla proveedores entra
                {
                    // Sub-item 2 is the RFC column. Index 0 is the zero-width hidden column and
                    // index 1 is the row number, matching the column order set in the designer.
                    var rfcSeleccionado = lwProveedores.SelectedItems[0].SubItems[2].Text;
                    if (MessageBox.Show("¿Estás seguro que desea eliminar el empleado: " + rfcSeleccionado + "?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The reload below runs whether or not the service reports success; only
                        // the success message depends on the returned value.
                        if (_empleadoService.delete(rfcSeleccionado))
                        {
                            MessageBox.Show("Empleado eliminado con éxito");
                        }
                        // If a load is already running, no new one starts, so the deleted row can
                        // stay on screen until the next reload.
                        if (!bwEmpleados.IsBusy)
                        {
                            bwEmpleados.RunWorkerAsync();
                        }
                        LoggerService.LogInfo("Empleado eliminado correctamente");
                    }


                }
            }
            catch (Exception m)
            {
                // Errors from the service are shown and logged, and no reload happens on this
                // path.
                MessageBox.Show("Error en eliminar el Empleado | Mensaje: " + m.Message);
                LoggerService.LogError("Error en eliminar el Empleado | Mensaje: " + m.Message);

            }
        }

        /// <summary>
        /// Runs only when some row is selected, although it acts on more than that row. The
        /// confirmation shows getAll's count, and deleteAll is called with no filter arguments,
        /// unlike the listing.
        /// </summary>
        public void deleteAll()
        {
            try
            {
                //Cuenta cuantos registros hay seleccionados en el listado
                if (lwProveedores.SelectedItems.Count > 0) // Si hay seleccionado en la tabla proveedores entra
                {
                    // The total comes from getAll, not from the filtered count used for paging, so
                    // it ignores the current search filters.
                    var totalRegistro = _empleadoService.getAll().Count();
                    if (MessageBox.Show("¿Estás seguro que desea eliminar todos los empleados,  total " + totalRegistro.ToString() + "?", "Confirmación", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (_empleadoService.deleteAll())
                        {
                            MessageBox.Show("Empleados eliminados con éxito");
                        }
                        // Reload of the current page, skipped while another load is running.
                        if (!bwEmpleados.IsBusy)
                        {
                            bwEmpleados.RunWorkerAsync();
                        }
                        LoggerService.LogInfo("Empleados eliminados correctamente");
                    }
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en eliminar el Empleado | Mensaje: " + m.Message);
                LoggerService.LogError("Error en eliminar el Empleado | Mensaje: " + m.Message);

            }
        }



        /// <summary>
        /// Queries the blacklist service for the selected row's RFC while this form is hidden
        /// behind a loading window. On a hit it saves the result, shows the blacklist notification
        /// and reloads, so the row's stored blacklist flag can change.
        /// </summary>
        public void buscarRFCBlackList()
        {
            // Created before the try so the catch can stop its thread. The constructor gets
            // TipoLog's default value.
            DoWorkerFormInfoCarga formInfoCarga = new DoWorkerFormInfoCarga(default(TipoLog));
            // Declared outside the try so the error log can name the RFC. It stays empty if the
            // failure happens before the RFC is read.
            string RFC = "";
            try
            {
                //Cuenta cuantos registros hay seleccionados en el listado
                if (lwProveedores.SelectedItems.Count > 0) // Si hay seleccionado en la tabla proveedores entra
                {
                    // Upper-cased before the query, so the service and the notifications always
                    // receive the RFC in capitals.
                    RFC = lwProveedores.SelectedItems[0].SubItems[2].Text.ToUpper();
                    // The form is hidden while the loading window runs. Every path after this
                    // point, found, not found or failed, sets Visible back to true.
                    Visible = false;
                    formInfoCarga.startThread();
                    formInfoCarga.Mensaje = "Consultando el RFC " + RFC + " en la Lista Negra";

                    string ID = "";
                    string Key = "";
                    // ID and Key stay empty strings unless the licence type is ISO. In that case
                    // solicitar is called first and the ID and Key are read back after it.
                    if (configuracion.Extras.TipoLicenciamiento == TipoLicenciamiento.ISO)
                    {
                        _keyISOService.solicitar();
                        ID = _keyISOService.getId();
                        Key = _keyISOService.getKey();
                        
                    }

                    // Each query carries the contract credentials loaded at startup, plus the ISO
                    // ID and Key when they apply.
                    ParametrosBlackListModel parametros = new ParametrosBlackListModel
                    {
                        RFC = RFC,
                        RFCContratacion = RFC_CONTRATACION,
                        PasswordContratacion = PASSWORD_CONTRATACION,
                        ID = ID,
                        Key = Key
                    };

                    // The proxy is attached only when the setting is exactly the string "true". A
                    // port that is not a number makes Convert.ToInt32 throw, which ends in the
                    // catch with the form shown again.
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        var proxy = new ProxyModel
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true
                        };
                        parametros.Proxy = proxy;
                    }


                    // A new service per query. save below stores what this same instance's
                    // consultar fetched, so both calls use one object.
                    IBlackListService blackListService = new BlackListService(_connection, configuracion);
                    var cosulta = blackListService.consultar(parametros);
                    // true means the RFC was found in the list.
                    if (cosulta)
                    {
                        blackListService.save(); //Guardando la información

                        var mensaje = "El RFC " + RFC + " se encuentra en la Lista Negra";

                        // The form is shown again and the loader stopped before the notification
                        // opens.
                        Visible = true;
                        formInfoCarga.stopThread();
                        var formNotificacionListaNegra = new FormNotificacionListaNegra(_connection);
                        formNotificacionListaNegra.confirmacionRFCForm(mensaje, RFC);
                        LoggerService.LogInfo(mensaje);
                        //Si hay un RFC activo entonces procedemos a cambiarle el isBlackList a true
                        if (!this.bwEmpleados.IsBusy)
                        {
                            bwEmpleados.RunWorkerAsync();
                        }
                    }

                    else
                    {
                        Visible = true;
                        formInfoCarga.stopThread();
                        var mensaje1 = "El RFC " + RFC + " no se encuentra en la Lista Negra";
                        // Not found means only a modal message: nothing is saved and there is no
                        // reload.
                        var formNotificacion = new FormNotificacionConsulta(mensaje1);
                        formNotificacion.ShowDialog();
                        LoggerService.LogInfo(mensaje1);
                    }


                }
            }
            catch (Exception m)
            {
                Visible = true;
                formInfoCarga.stopThread();
                LoggerService.LogError("Error el consultar el RFC: " + RFC + " en la Lista Negra | Consulta | " + m.Message);
                // Catches a failure in any step above, including the ISO key request and the
                // service call, and shows the exception message.
                FormNotificacionConsultaError.confirmacionForm(m.Message);
            }
        }

        /// <summary>
        /// Runs the blacklist query for every employee matching the current filters, one request
        /// per row across all pages rather than only the visible page. It then reports how many
        /// distinct RFCs were found and reloads the list.
        /// </summary>
        public void buscarAllRFCBlackList()
        {
            DoWorkerFormInfoCarga formInfoCarga = new DoWorkerFormInfoCarga(default(TipoLog));
            int totalAll = 0;
            int Total_SI = 0;
            int Total_NO = 0;
            String mensaje2 = "";
            try
            {

                // getAllWhere takes the filters but no offset or page size, so every match is
                // loaded here on the UI thread.
                var lis = _empleadoService.getAllWhere(_paremetros);
                // Counted before the form is hidden, so the loading message can show the total,
                // for example "Se consultará 250 RFCs".
                totalAll = lis.Count();
                Visible = false;
                formInfoCarga.startThread();
                formInfoCarga.Mensaje = string.Format("Se consultará {0} RFCs", totalAll);
                var rfcs = new List<string>();
                string rfc = "";

                string ID = "";
                string Key = "";
                // The ISO ID and Key are requested once and reused for every RFC in the loop.
                if (configuracion.Extras.TipoLicenciamiento == TipoLicenciamiento.ISO)
                {
                    _keyISOService.solicitar();
                    ID = _keyISOService.getId();
                    Key = _keyISOService.getKey();

                }

                foreach (var item in lis)
                {

                    // Each RFC has its own try. A failed request is logged and shown, and the loop
                    // moves on to the next employee.
                    try
                    {
                        rfc = item.RFC;

                        ParametrosBlackListModel parametros = new ParametrosBlackListModel
                        {
                            RFC = rfc,
                            RFCContratacion = RFC_CONTRATACION,
                            PasswordContratacion = PASSWORD_CONTRATACION,
                            ID = ID,
                            Key = Key
                        };

                        if (configuracion.Proxy.IsProxy == "true")
                        {
                            var proxy = new ProxyModel
                            {
                                Host = configuracion.Proxy.Host,
                                Port = Convert.ToInt32(configuracion.Proxy.Port),
                                IsProxy = true
                            };
                            parametros.Proxy = proxy;
                        }

                        // A fresh service per RFC. save is called on the same instance that ran
                        // consultar.
                        IBlackListService blackListService = new BlackListService(_connection, configuracion);

                        if (blackListService.consultar(parametros))
                        {
                            blackListService.save(); //Guardando la información

                            mensaje2 = "El RFC " + rfc + " se encuentra en la Lista Negra";


                            LoggerService.LogInfo(mensaje2);
                            formInfoCarga.Mensaje = mensaje2;
                            // rfcs holds each listed RFC once, so a repeated RFC counts once in
                            // Total_SI. For example, A, B, A all listed gives Total_SI 2 and rfcs
                            // [A, B].
                            if (!rfcs.Contains(rfc))
                            {
                                Total_SI++;
                                rfcs.Add(rfc);
                            }

                        }

                        else
                        {
                            mensaje2 = "El rfc " + rfc + " no se encuentra en la Lista Negra";
                            LoggerService.LogInfo(mensaje2);
                            formInfoCarga.Mensaje = mensaje2;

                        }
                        // Incremented for every RFC whose query returned without throwing, whether
                        // it was found or not.
                        Total_NO++;
                    }
                    catch (Exception m)
                    {
                        LoggerService.LogError("Error el consultar el RFC: " + rfc + " en la Lista Negra | Consulta | " + m.Message);
                        FormNotificacionConsultaError.confirmacionForm(m.Message);
                    }

                }

                // The form returns and the loader stops once every RFC has been tried, before the
                // summary is shown.
                Visible = true;
                formInfoCarga.stopThread();

                // Three outcomes. More than one distinct hit opens the list notification with all
                // of them; exactly one opens the single-RFC notification with rfcs[0]; none shows
                // a plain message.
                if (Total_SI > 0)
                {
                    if (Total_SI > 1)
                    {
                        var mensaje = "Se encontrarón " + Total_SI.ToString() + " RFCs en la Lista Negra";
                        var formNotificacionListaNegra = new FormNotificacionListaNegra(_connection);
                        formNotificacionListaNegra.confirmacionListForm(mensaje, rfcs);
                    }

                    else
                    {
                        var mensaje = "Se encontró " + Total_SI.ToString() + " RFC en la Lista Negra";
                        var formNotificacionListaNegra = new FormNotificacionListaNegra(_connection);
                        formNotificacionListaNegra.confirmacionRFCForm(mensaje, rfcs[0]);
                    }
                }

                else
                {
                    mensaje2 = "No se encontró ningún RFC en la Lista Negra";
                    FormNotificacionConsulta.confirmacionForm(mensaje2);
                    LoggerService.LogInfo(mensaje2);
                }

                // Reloads in every outcome so any newly stored blacklist flags show in the rows.
                if (!this.bwEmpleados.IsBusy)
                {
                    bwEmpleados.RunWorkerAsync();
                }

            }
            catch (Exception m)
            {
                // Reached only for failures outside the per-RFC try, such as the employee query or
                // the ISO key request.
                Visible = true;
                formInfoCarga.stopThread();
                string mensaje = "Error el consultar todos los RFC en la Lista Negra | Consulta | " + m.Message;
                LoggerService.LogError(mensaje);
                FormNotificacionConsultaError.confirmacionForm(mensaje);
            }
        }


        #endregion



        /// <summary>
        /// Toggles the advanced search box. Showing it shrinks the list panel from 306 to 230
        /// pixels high and moves it down to y 115, disables the quick search panel and hides the
        /// action buttons. Hiding restores the designer layout at y 44.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            // The flag is 0 while hidden, so the first click shows the box. Showing stores the
            // current Height, so the next click at the same height hides it.
            if (this.Height != this.inMemoryRisazeTodos)
            {


                button19.Text = "    &Ocultar búsqueda avanzada";
                this.inMemoryRisazeTodos = this.Height;
                _ancho = this.Width;
                _alto = this.Height;
                panel3.Size = new Size(781, 230);
                panel3.Location = new Point(13, 115);
                gbProveedores.Location = new Point(16, 10);
                gbProveedores.Visible = true;

                //Lista de Empleados
                panelBusquedaProveedores.Enabled = false;
                panelBotonesProveedores.Visible = false;

                //General
                panelBotonesTodos2.Visible = false;





            }
            else
            {

                if (this.Height == this.Height)
                {

                    button19.Text = "    &Mostrar búsqueda avanzada";
                    // Resetting to 0 makes the next click take the show branch again.
                    this.inMemoryRisazeTodos = 0;
                    _ancho = this.Width;
                    _alto = this.Height;



                    //Busquedas Avanzadas
                    gbProveedores.Visible = false;

                    //Listado de los Empleados
                    panel3.Size = new Size(781, 306);
                    panel3.Location = new Point(13, 44);

                    //Lista de Empleados
                    panelBusquedaProveedores.Enabled = true;
                    panelBotonesProveedores.Visible = true;

                    //General
                    panelBotonesTodos2.Visible = true;



                }
            }
        }


        private void button6_Click(object sender, EventArgs e)
        {

            try
            {
                // Jumps to page 1 and reloads. The page count and label are refreshed when that
                // load completes.
                this.NPag_SAT = 1;
                // Offset of the first record: page 1 gives 0 and page 3 gives 200, in pages of NReg_SAT,
                // which the page count divides by.
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                // The number of rows requested from getAllWhereAsync. Every paging button sets it
                // back to the page size.
                this.NFilasPaginaSAT = this.NReg_SAT;

                // If a load is running, the page fields have already changed but no reload starts,
                // so the next load uses the new page.
                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + m.Message);
            }
        }



        private void button8_Click(object sender, EventArgs e)
        {

            try
            {
                // Already on page 1, so nothing happens. Without this check the offset would
                // become 0 * 100 - 100 = -100.
                if (this.NPag_SAT == 1)
                {
                    return;
                }
                // Page 3 becomes 2, giving offset 2 * 100 - 100 = 100.
                this.NPag_SAT--;
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                this.NFilasPaginaSAT = this.NReg_SAT;
                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + m.Message);
            }

        }

        /// <summary>
        /// Keeps NDesdeSAT in step with NPag_SAT using the same formula as the paging buttons. It
        /// does not start a load.
        /// </summary>
        private void FormClientesCatalogos_VisibleChanged(object sender, EventArgs e)
        {
            this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                // On the last page nothing happens. The last page number is read from
                // NumericUpDown2SAT.Maximum, which SetearNumericUpDown_Proveedores sets after each
                // load.
                if (this.NPag_SAT == Convert.ToInt16(this.NumericUpDown2SAT.Maximum))
                {
                    return;
                }
                // Page 2 becomes 3, giving offset 3 * 100 - 100 = 200.
                this.NPag_SAT++;
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                this.NFilasPaginaSAT = this.NReg_SAT;

                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom adelante | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom adelante | Mensaje: " + m.Message);
            }
        }

        private void button11_Click(object sender, EventArgs e)
        {
            try
            {
                // Jumps to the page count from the last completed load. With 250 records that is
                // page 3 and offset 200.
                this.NPag_SAT = Convert.ToInt16(this.NumericUpDown2SAT.Maximum);
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                this.NFilasPaginaSAT = this.NReg_SAT;

                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom adelante todos | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom adelante todos | Mensaje: " + m.Message);
            }
        }

        private void FormEmpleadosCatalogos_VisibleChanged(object sender, EventArgs e)
        {
            // Same offset recomputation as FormClientesCatalogos_VisibleChanged.
            this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
        }

        /// <summary>
        /// Prepares the form for every other handler. It reads the blacklist credentials, resets
        /// the company filter, fills the company list, creates the shared search parameters and
        /// starts the first load.
        /// </summary>
        private void FormEmpleadosCatalogos_Load(object sender, EventArgs e)
        {
            // Fills RFC_CONTRATACION and PASSWORD_CONTRATACION for later blacklist queries.
            this.loadAutenticacion();
            this._ancho = this.Width;
            this._alto = this.Height;

            this.cbEmpresaTodos.SelectedItem = "Todos";
            // loadEmpresas is async void and returns at its first await, so the first employee
            // load starts before the company RFCs are in the combo box.
            this.loadEmpresas();

            // The one instance that every filter and sort handler writes into, and that
            // findAllProveedores reads on the worker thread.
            this._paremetros = new ParametrosBusquedaSQL();

            if (!this.bwEmpleados.IsBusy)
            {
                this.bwEmpleados.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Copies the contract RFC and password from the first stored authentication record, and
        /// expects such a record to exist.
        /// </summary>
        public void loadAutenticacion()
        {
            AutenticacionModel drariVex = _autenticacionService.getFirst();
            RFC_CONTRATACION = drariVex.RFC;
            PASSWORD_CONTRATACION = drariVex.Password;
        }

        /// <summary>
        /// Runs on a pool thread. It reports progress so the UI can show pbTodos, then blocks until
        /// the async page query finishes.
        /// </summary>
        private void bwEmpleados_DoWork(object sender, DoWorkEventArgs e)
        {
            // The value 10 is not used; the progress handler only shows the bar on the UI thread.
            this.bwEmpleados.ReportProgress(10);

            // Wait blocks this worker thread, not the UI. An exception from the service comes back
            // wrapped in an AggregateException as e.Error in RunWorkerCompleted.
            this.findAllProveedores().Wait();

            // The check comes only after the query has finished, so a cancellation request never
            // interrupts a running query.
            if (this.bwEmpleados.CancellationPending)
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Same as bwEmpleados_ProgressChanged_1, which is the handler the designer attaches to the
        /// worker.
        /// </summary>
        private void bwEmpleados_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbTodos.Visible = true;
        }

        /// <summary>
        /// Unlike bwEmpleados_RunWorkerCompleted_1, this version neither checks e.Error nor replays
        /// a pending search.
        /// </summary>
        private void bwEmpleados_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetearNumericUpDown_Proveedores();
            readProvedoresViewAsync();
            pbTodos.Visible = false;
        }


        /// <summary>
        /// Same first-page jump as button6_Click, which is the handler the designer attaches to
        /// that button.
        /// </summary>
        private void button6_Click_1(object sender, EventArgs e)
        {
            try
            {
                this.NPag_SAT = 1;
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                this.NFilasPaginaSAT = this.NReg_SAT;

                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Same previous-page step as button8_Click, including the stop at page 1.
        /// </summary>
        private void button8_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (this.NPag_SAT == 1)
                {
                    return;
                }
                this.NPag_SAT--;
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                this.NFilasPaginaSAT = this.NReg_SAT;
                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom atrás | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom atrás | Mensaje: " + m.Message);
            }

        }

        /// <summary>
        /// Same next-page step as button4_Click, including the stop at the last page.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (this.NPag_SAT == Convert.ToInt16(this.NumericUpDown2SAT.Maximum))
                {
                    return;
                }
                this.NPag_SAT++;
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                this.NFilasPaginaSAT = this.NReg_SAT;

                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom adelante | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom adelante | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Same last-page jump as button11_Click.
        /// </summary>
        private void button11_Click_1(object sender, EventArgs e)
        {
            try
            {
                this.NPag_SAT = Convert.ToInt16(this.NumericUpDown2SAT.Maximum);
                this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
                this.NFilasPaginaSAT = this.NReg_SAT;

                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error buttom adelante todos | Mensaje: " + m.Message);
                LoggerService.LogError("Error buttom adelante todos | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Same offset recomputation as the other VisibleChanged handlers.
        /// </summary>
        private void FormEmpleadoCatalogos_VisibleChanged(object sender, EventArgs e)
        {
            this.NDesdeSAT = this.NPag_SAT * this.NReg_SAT - this.NReg_SAT;
        }

        /// <summary>
        /// A reduced load. Unlike FormEmpleadosCatalogos_Load, it does not read the blacklist
        /// credentials or fill the company list.
        /// </summary>
        private void FormClientesCatalogos_Load(object sender, EventArgs e)
        {
            this._ancho = this.Width;
            this._alto = this.Height;

            this._paremetros = new ParametrosBusquedaSQL();

            if (!this.bwEmpleados.IsBusy)
            {
                this.bwEmpleados.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Same show/hide toggle as button19_Click.
        /// </summary>
        private void button19_Click_1(object sender, EventArgs e)
        {
            if (this.Height != this.inMemoryRisazeTodos)
            {
                button19.Text = "    &Ocultar búsqueda avanzada";
                this.inMemoryRisazeTodos = this.Height;
                _ancho = this.Width;
                _alto = this.Height;
                panel3.Size = new Size(781, 230);
                panel3.Location = new Point(13, 115);
                gbProveedores.Location = new Point(16, 10);
                gbProveedores.Visible = true;

                //Lista de Empleados
                panelBusquedaProveedores.Enabled = false;
                panelBotonesProveedores.Visible = false;

                //General
                panelBotonesTodos2.Visible = false;

            }

            else
            {

                if (this.Height == this.Height)
                {

                    button19.Text = "    &Mostrar búsqueda avanzada";
                    this.inMemoryRisazeTodos = 0;
                    _ancho = this.Width;
                    _alto = this.Height;
                    //Busquedas Avanzadas
                    gbProveedores.Visible = false;

                    //Listado de los Empleados
                    panel3.Size = new Size(781, 306);
                    panel3.Location = new Point(13, 44);

                    //Lista de Empleados
                    panelBusquedaProveedores.Enabled = true;
                    panelBotonesProveedores.Visible = true;

                    //General
                    panelBotonesTodos2.Visible = true;
                }
            }
        }



        /// <summary>
        /// Same reduced load as FormClientesCatalogos_Load.
        /// </summary>
        private void FormEmpleadosCatalogos_Load_1(object sender, EventArgs e)
        {
            this._ancho = this.Width;
            this._alto = this.Height;
            this._paremetros = new ParametrosBusquedaSQL();

            if (!this.bwEmpleados.IsBusy)
            {
                this.bwEmpleados.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Builds the employee catalogue report from the current filters. It throws when there are
        /// no employees, and button18_Click shows that message. Setting Catalogo changes the
        /// shared _paremetros, and findAllProveedores sets its own procedencia back on the next
        /// load.
        /// </summary>
        public void selectReporteador(ParametrosBuilder parametrosBuilder)
        {
            //creamos el parametrobusqueda sql
            _paremetros.TipoProcedencia = TipoProcedencia.Catalogo;

            //Creamos una nueva procedencia
            ProcedenciaFactory procedenciaFactory = new ProcedenciaFactory(_paremetros, _connection, parametrosBuilder.TipoCatalogo, configuracion);
            // getAll reads the employees through the factory using the shared filters, not the
            // page shown in the list.
            var procedencia = procedenciaFactory.getAll();
            //si no hay registros entonces, marca una excepción y no genera en el reporte
            // en caso de que no hayan registros
            if (procedencia.empleados.Count() <= 0)
            {
                throw new Exception("No se encontró ninguna información a generar");
            }

            // The builder gets the connection, the Catalogo procedencia just set, the employee
            // report type and the loaded employees. Build produces the parameters the generator
            // needs.
            var parametrosReportes = parametrosBuilder
               .addIDBConnection(_connection)
               .addTipoProcedencia(_paremetros.TipoProcedencia)
               .addTipoReportes(TipoReportes.EMPLEADOS)
               .addEmpleados(procedencia.empleados).Build();
            //creamos la clase generador de repotes
            IGeneraradorReporteImpl generarador = new GeneraradorReporteImpl(parametrosReportes);

            // creamos los reportes
            generarador.generar();
        }




        /// <summary>
        /// Raised on the UI thread by ReportProgress in DoWork. It only makes the thin progress bar
        /// visible; the percentage is ignored.
        /// </summary>
        private void bwEmpleados_ProgressChanged_1(object sender, ProgressChangedEventArgs e)
        {
            pbTodos.Visible = true;
        }

        /// <summary>
        /// Runs on the UI thread after every load, successful or not.
        /// </summary>
        private void bwEmpleados_RunWorkerCompleted_1(object sender, RunWorkerCompletedEventArgs e)
        {
            // A search typed during the previous load wins. Its text becomes the filter, paging
            // goes back to page 1 and a new load starts at once, and both the error check and the
            // drawing of stale results are skipped. If several edits arrived, only the latest text
            // is replayed.
            if (busquedaPendiente != null)
            {
                _paremetros.BusquedaAvanzada = busquedaPendiente;
                busquedaPendiente = null;
                NPag_SAT = 1;
                NDesdeSAT = 0;
                // IsBusy is already false inside RunWorkerCompleted, so the restart here needs no
                // guard.
                this.bwEmpleados.RunWorkerAsync();
                return;
            }
            // On failure no rows are written and the page count is not recomputed. The bar is
            // hidden and the message is logged and shown.
            if (e.Error != null)
            {
                pbTodos.Visible = false;
                LoggerService.LogError("Error en cargar el listado de los empleados | Mensaje: " + e.Error.Message);
                MessageBox.Show("Error en cargar el listado de los empleados | Mensaje: " + e.Error.Message);
                return;
            }
            // The pager is refreshed with a separate count query, then the loaded page is written
            // to the list.
            SetearNumericUpDown_Proveedores();
            readProvedoresViewAsync();
            pbTodos.Visible = false;
        }

        /// <summary>
        /// Quick search. Each text change clears the rows and strips single quotes. It then starts
        /// a first-page load with the text as BusquedaAvanzada, or, while a load is running, parks
        /// the text in busquedaPendiente for the completion handler.
        /// </summary>
        private void txBusquedaSAT_OnValueChanged(object sender, EventArgs e)
        {
            try
            {

                this.lwProveedores.Items.Clear();
                // Single quotes are removed before the text reaches the search parameters, for
                // example "D'AB" becomes "DAB".
                string ElTexto = txBusquedaSAT.Text.Replace("'", "");
                if (this.bwEmpleados.IsBusy)
                {
                    // Only the latest text is kept; any earlier pending text is overwritten.
                    busquedaPendiente = ElTexto;
                    return;
                }
                _paremetros.BusquedaAvanzada = null;
                //Al proveedores le asignamos la busqueda avanzada
                _paremetros.BusquedaAvanzada = ElTexto;
                NPag_SAT = 1;
                NDesdeSAT = 0;
                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en buscar en empleados | Mensaje: " + m.Message);
                LoggerService.LogError("Error en buscar en empleados | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Advanced search. The RFC and razón social boxes become the catalogue filters, the
        /// quick-search filter is cleared and the list restarts at page 1. Unlike the quick search,
        /// a click during a load is not queued.
        /// </summary>
        private void btnBuscar_Click(object sender, EventArgs e)
        {
            try
            {

                lwProveedores.Items.Clear();
                _paremetros.BusquedaAvanzada = null;
                // Quotes are stripped from both boxes the same way as in the quick search.
                string rfc = txtRFC.Text.Replace("'", "");
                string razon_social = txtRazonSocial.Text.Replace("'", "");
                this._paremetros.RFCCatalogo = rfc;
                this._paremetros.RazonSocialCatalogo = razon_social;
                this.NPag_SAT = 1;
                this.NDesdeSAT = 0;
                if (!bwEmpleados.IsBusy)
                {
                    bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en la búsqueda avanzada en empleados | Mensaje: " + m.Message);
                LoggerService.LogError("Error en la búsqueda avanzada en empleados | Mensaje: " + m.Message);
            }
        }






        /// <summary>
        /// The blacklist toolbar is enabled only while a row is selected. The delete toolbar is not
        /// touched here; delete and deleteAll check the selection themselves.
        /// </summary>
        private void lwProveedores_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lwProveedores.SelectedItems.Count > 0)
            {
                tsListaNegra.Enabled = true;
            }
            else
            {
                tsListaNegra.Enabled = false;
            }
        }




        /// <summary>
        /// The delete split button face and its first menu item both delete the selected employee.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            delete();
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            delete();
        }

        /// <summary>
        /// The second menu item deletes all employees, under the checks in deleteAll.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            deleteAll();
        }

        /// <summary>
        /// The blacklist split button face and its first item query the selected RFC; the second
        /// item queries every filtered RFC.
        /// </summary>
        private void toolStripSplitButton6_ButtonClick(object sender, EventArgs e)
        {
            buscarRFCBlackList();
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            buscarRFCBlackList();
        }

        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            buscarAllRFCBlackList();
        }

        private void rFCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The column index comes from the header object, so the copy follows the RFC
                // column wherever it sits in the list.
                ItemsCollectionView.copiarListViewItemSubItem(lwProveedores.SelectedItems, lwProveedores.Columns.IndexOf(colRFC2Empleado));
            }
            catch (Exception m)
            {
                LoggerService.LogError("Error en copiar el RFC | Metadata " + m.Message);
            }
        }

        private void razónSocialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same copy as the RFC item, for the razón social column.
                ItemsCollectionView.copiarListViewItemSubItem(lwProveedores.SelectedItems, lwProveedores.Columns.IndexOf(colRazónSocial3Empleado));
            }
            catch (Exception m)
            {
                LoggerService.LogError("Error en copiar la razón social | Metadata " + m.Message);
            }
        }

        /// <summary>
        /// Hides this form while the report options dialog is open. On OK the loading window runs
        /// while selectReporteador builds the report on the UI thread. Any failure, including the
        /// no-data exception, goes through the error notification.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            DoWorkerFormInfoCarga formInfoCarga = new DoWorkerFormInfoCarga(default(TipoLog));
            try
            {
                this.Visible = false;
                var formCatalogoReportes = new FormsReporteadorCatalogo(TipoCatalogo.Empleado);
                if (formCatalogoReportes.ShowDialog() == DialogResult.OK)
                {
                    formInfoCarga.startThread();
                    formInfoCarga.Mensaje = "Generando el reporte, esto puede tardar unos minutos...";
                    this.selectReporteador(formCatalogoReportes.getParametrosReporte());
                    // Cancel skips report generation and only shows the form again.
                    formInfoCarga.stopThread();
                }
                this.Visible = true;

            }
            catch (Exception m)
            {
                formInfoCarga.stopThread();
                this.Visible = true;
                FormNotificacionConsultaError.confirmacionForm(m.Message);

                LoggerService.LogError(m.Message);
            }
        }

        /// <summary>
        /// Clears the list, every search box and the catalogue filters, then reloads page 1. Sort
        /// column and direction are left as they are.
        /// </summary>
        private void pictureBox11_Click(object sender, EventArgs e)
        {
            clear();
            txBusquedaSAT.Text = "";
            txtRFC.Text = ""; txtRazonSocial.Text = "";
            bunifuMaterialTextbox1.Text = "";

            _paremetros.BusquedaAvanzada = null;

            this._paremetros.RFCCatalogo = "";
            this._paremetros.RazonSocialCatalogo = "";
            try
            {
                this.NPag_SAT = 1;
                this.NDesdeSAT = 0;
                // Skipped when a load is already running.
                if (!bwEmpleados.IsBusy)
                {
                    bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en limpiar la busqueda avanzada del listado comprobantes pagos| Mensaje: " + m.Message);
                LoggerService.LogError("Error en limpiar la busqueda avanzada del listado de los comprobantes de pagos  | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Refresh: clears the rows and reloads with the current filters, page and sort unchanged.
        /// </summary>
        private void pictureBox8_Click(object sender, EventArgs e)
        {
            try
            {
                clear();
                if (!bwEmpleados.IsBusy)
                {
                    bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en recargar el listado de los empleados | Mensaje: " + m.Message);
                LoggerService.LogError("Error en recargar el listado de los empleados   | Mensaje: " + m.Message);
            }
        }




        /// <summary>
        /// Same show/hide toggle as button19_Click, but the action buttons stay visible. Showing
        /// moves panelBotonesTodos2 down to y 78 under the search box, and hiding moves it back to
        /// y 5.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (this.Height != this.inMemoryRisazeTodos)
            {


                button2.Text = "&Ocultar búsqueda avanzada";
                this.inMemoryRisazeTodos = this.Height;
                _ancho = this.Width;
                _alto = this.Height;

                //General
                panelBotonesTodos2.Location = new Point(9, 78);

                panel3.Size = new Size(781, 230);
                panel3.Location = new Point(13, 115);
                gbProveedores.Location = new Point(16, 10);
                gbProveedores.Visible = true;

                //Lista de Empleados
                panelBusquedaProveedores.Enabled = false;
                panelBotonesProveedores.Visible = true;


                //General
                panelBotonesTodos2.Visible = true;

            }
            else
            {

                if (this.Height == this.Height)
                {

                    button2.Text = "    &Mostrar búsqueda avanzada";
                    this.inMemoryRisazeTodos = 0;
                    _ancho = this.Width;
                    _alto = this.Height;



                    //Busquedas Avanzadas
                    gbProveedores.Visible = false;

                    //Listado de los Empleados
                    panel3.Size = new Size(781, 306);
                    panel3.Location = new Point(13, 44);

                    //General
                    panelBotonesTodos2.Location = new Point(9, 5);

                    //Lista de Empleados
                    panelBusquedaProveedores.Enabled = true;
                    panelBotonesProveedores.Visible = true;

                    //General
                    panelBotonesTodos2.Visible = true;

                }
            }
        }

        /// <summary>
        /// Same quick search as txBusquedaSAT_OnValueChanged, driven by the header search box. Both
        /// boxes write the same BusquedaAvanzada, so the box edited last decides the filter.
        /// </summary>
        private void bunifuMaterialTextbox1_OnValueChanged(object sender, EventArgs e)
        {

            try
            {

                this.lwProveedores.Items.Clear();
                string ElTexto = bunifuMaterialTextbox1.Text.Replace("'", "");
                if (this.bwEmpleados.IsBusy)
                {
                    busquedaPendiente = ElTexto;
                    return;
                }
                _paremetros.BusquedaAvanzada = null;
                //Al proveedores le asignamos la busqueda avanzada
                _paremetros.BusquedaAvanzada = ElTexto;
                this.NPag_SAT = 1;
                this.NDesdeSAT = 0;
                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en buscar en empleados | Mensaje: " + m.Message);
                LoggerService.LogError("Error en buscar en empleados | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Refresh button, with the same reload as pictureBox8_Click.
        /// </summary>
        private void bunifuImageButton2_Click(object sender, EventArgs e)
        {
            try
            {
                clear();
                if (!bwEmpleados.IsBusy)
                {
                    bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en recargar el listado de los empleados | Mensaje: " + m.Message);
                LoggerService.LogError("Error en recargar el listado de los empleados   | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Broom button. It does the same reset as pictureBox11_Click and also sets IsOrderBy to
        /// false, so a field chosen by a column click no longer applies; the direction string is
        /// kept.
        /// </summary>
        private void bunifuImageButton1_Click(object sender, EventArgs e)
        {
            clear();
            txBusquedaSAT.Text = "";
            txtRFC.Text = ""; txtRazonSocial.Text = "";
            bunifuMaterialTextbox1.Text = "";


            _paremetros.IsOrderBy = false;
            _paremetros.BusquedaAvanzada = null;

            this._paremetros.RFCCatalogo = "";
            this._paremetros.RazonSocialCatalogo = "";
            try
            {
                this.NPag_SAT = 1;
                this.NDesdeSAT = 0;
                if (!bwEmpleados.IsBusy)
                {
                    bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en limpiar la busqueda avanzada del listado comprobantes pagos| Mensaje: " + m.Message);
                LoggerService.LogError("Error en limpiar la busqueda avanzada del listado de los comprobantes de pagos  | Mensaje: " + m.Message);
            }
        }

        /// <summary>
        /// Also wired to the broom button, so a mouse click runs this reset as well as
        /// bunifuImageButton1_Click. This version leaves IsOrderBy as it is, and its reload start
        /// is skipped if the other handler's load is still running.
        /// </summary>
        private void bunifuImageButton1_MouseClick(object sender, MouseEventArgs e)
        {
            clear();
            txBusquedaSAT.Text = "";
            txtRFC.Text = ""; txtRazonSocial.Text = "";
            bunifuMaterialTextbox1.Text = "";

            _paremetros.BusquedaAvanzada = null;

            this._paremetros.RFCCatalogo = "";
            this._paremetros.RazonSocialCatalogo = "";
            try
            {
                this.NPag_SAT = 1;
                this.NDesdeSAT = 0;
                if (!bwEmpleados.IsBusy)
                {
                    bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception m)
            {
                MessageBox.Show("Error en limpiar la busqueda avanzada del listado comprobantes pagos| Mensaje: " + m.Message);
                LoggerService.LogError("Error en limpiar la busqueda avanzada del listado de los comprobantes de pagos  | Mensaje: " + m.Message);
            }
        }

        private void button25_Click(object sender, EventArgs e)
        {
            this.cbEmpresaTodos.SelectedItem = "Todos";
            if (this.panelEmpresaTodos.Visible)
            {
                this.panelEmpresaTodos.Visible = false;
                this.btnVerPassword.Visible = true;
                this.button25.Visible = false;
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.cbEmpresaTodos.SelectedItem = "Todos";
            if (!this.panelEmpresaTodos.Visible)
            {
                this.panelEmpresaTodos.Visible = true;
                this.button25.Visible = true;
                this.btnVerPassword.Visible = false;
            }
        }

        private async void loadEmpresas()
        {
            cbEmpresaTodos.Items.Clear();
            cbEmpresaTodos.Items.Add("Todos");

            var listadoEmpresas = await _empresas.getAllAsync();

            if (listadoEmpresas != null)
            {
                foreach (EmpresaModel empresa in listadoEmpresas)
                {
                    cbEmpresaTodos.Items.Add(empresa.RFC);
                }
            }
        }

        private async void buscarAutomatico()
        {
            try
            {

                this.lwProveedores.Items.Clear();
                this._paremetros.BusquedaAvanzada = null;
                var busca = cbEmpresaTodos.Text.Replace("Todos", "");
                this._paremetros.BusquedaAvanzada = busca;
                this.NPag_SAT = 1;
                this.NDesdeSAT = 0;
                if (!this.bwEmpleados.IsBusy)
                {
                    this.bwEmpleados.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {

            }
        }
        private void cbEmpresaTodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            buscarAutomatico();

        }




        /// <summary>
        /// Opens the blacklist list modally, passing it rfc, with this form hidden until the list
        /// closes. On error the form is shown again and the message displayed.
        /// </summary>
        private void loadEmpleadoListaNegra(string rfc = null)
        {
            try
            {
                Visible = false;
                var frmBlackList = new TalleVex.Formularios.BlackList.FormListoBlacList(_connection, rfc);
                frmBlackList.ShowDialog();
                Visible = true;
            }
            catch (Exception m)
            {
                Visible = true;
                string mensaje = "Error en el listado de los contribuyentes en la Lista Negra | " + m.Message;
                LoggerService.LogError(mensaje);
                MessageBox.Show(mensaje);
            }
        }

        /// <summary>
        /// The "Ver en el listado" item is enabled only when the selected row's hidden IsBlackList
        /// column holds exactly "1". Any other text, no selection or an exception leaves it
        /// disabled.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            try
            {

                verEnElListadoDeLaListaNegraToolStripMenuItem.Enabled = false;
                if (lwProveedores.SelectedItems.Count > 0)
                {
                    if (lwProveedores.SelectedItems[0].SubItems[lwProveedores.Columns.IndexOf(colIsBlackList6Empleado)].Text == "1")
                    {
                        verEnElListadoDeLaListaNegraToolStripMenuItem.Enabled = true;
                    }
                }
            }
            catch (Exception m)
            {

            }
        }

        private void verEnElListadoDeLaListaNegraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Relies on the Opening handler, which enables this item only when a row is selected.
            // The RFC column is found through its header.
            string RFC = lwProveedores.SelectedItems[0].SubItems[lwProveedores.Columns.IndexOf(colRFC2Empleado)].Text;

            loadEmpleadoListaNegra(RFC);
        }







        /// <summary>
        /// Each header click flips the direction and reloads. Starting from DESC, the first click
        /// gives ASC and the second DESC again, whichever columns were clicked.
        /// </summary>
        private void lwProveedores_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            //rescatamos la columna seleccionada
            int columSeleccionada = e.Column;

            //creamos la variable donde le cambiamos la variable
            if (this.invertirTodos)
            {
                this.invertirTodos = false;
                this.SqlDescAscTodos = "DESC ";
            }
            else
            {
                this.invertirTodos = true;
                this.SqlDescAscTodos = "ASC ";
            }

            // Columns 0 (hidden) and 1 (row number) only flip the direction. Columns 2 to 5 pick
            // RFC, razón social, first or last invoice date. Column 6 turns ordering on but keeps
            // the previous sort field.
            if (columSeleccionada > 1)// si la columna esta por arriba o igual de (2) o N°, entonces entra, caso contrario no hace nada
            {
                this._paremetros.IsOrderBy = true;
                switch (columSeleccionada)
                {
                    case 2:
                        _paremetros.TipoOrderByListados = TipoOrderByListados.RFC;
                        break;
                    case 3:
                        _paremetros.TipoOrderByListados = TipoOrderByListados.RAZON_SOCIAL;
                        break;

                    case 4:
                        _paremetros.TipoOrderByListados = TipoOrderByListados.FECHA_PRIMERA;
                        break;

                    case 5:
                        _paremetros.TipoOrderByListados = TipoOrderByListados.FECHA_ULTIMA;
                        break;

                }

            }
            // Paging is not reset, so the new order is applied at the same offset.
            if (!this.bwEmpleados.IsBusy)
            {
                this.bwEmpleados.RunWorkerAsync();
            }

        }








        private void bunifuImageButton1_MouseHover(object sender, EventArgs e)
        {
            // A new balloon ToolTip is created on each hover and attached to the button.
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.SetToolTip(bunifuImageButton1, "Limpiar");
        }

        private void bunifuImageButton2_MouseHover(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.SetToolTip(bunifuImageButton2, "Refrescar");
        }

        private void bunifuImageButton3_Click(object sender, EventArgs e)
        {
            // Opens the colour legend dialog modally.
            var formColorCatalogo = new FormColorCatalogo();
            formColorCatalogo.ShowDialog();
        }

        private void bunifuImageButton3_MouseHover(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.ShowAlways = true;
            tip.SetToolTip(bunifuImageButton3, "Ver código de color");
        }



        private void bunifuMaterialTextbox1_MouseHover(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            tip.ShowAlways = true;
            tip.SetToolTip(bunifuMaterialTextbox1, "Buscar");
        }

        private void bunifuMaterialTextbox1_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on focus. The comparison needs the leading space exactly as
            // set in the designer, so any other text, including what the user typed, is kept.
            if (bunifuMaterialTextbox1.Text == " Buscar...")
            {
                bunifuMaterialTextbox1.Text = "";
                bunifuMaterialTextbox1.ForeColor = System.Drawing.Color.Black;
            }
        }






        private void button5_Click(object sender, EventArgs e)
        {
            // The form has FormBorderStyle None, so this header button is its close control.
            Close();
        }
    }
}
