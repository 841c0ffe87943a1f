/*
 * Lets the user relate comprobantes that are not yet related, then reruns a web-service query for
 * the folios the user picks. Both methods follow the same path, one blocking and one awaited. They
 * stop when an input is null or the query is Desatendido, load the pending comprobantes, and show
 * FormFoliosRelacionados modally. On OK with a folio list, they rewrite the caller's parameters to
 * a FOLIO query and take the summary from the consumer the factory builds. Every early stop
 * returns null.
 */
using AccesoDatos.src.Contratos.Pagos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using TalleVex.src.Formularios.Folio;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.CFDI.PagoService;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TalleVex.src.Impl.RelacionNoEncontradosLista
{
    public  class FormRelacionNoEncontradosListaImpl
    {
        /// <summary>
        /// Built in the constructor from the connection and configuracion.
        /// </summary>
        readonly IComprobantesNoRelacionadosService _comprobantesNoRelacionadosService;
        /// <summary>
        /// Kept for the folio form and for the consumer the factory builds.
        /// </summary>
        readonly IDbConnection _connection;
        public FormRelacionNoEncontradosListaImpl(IDbConnection connection, Configuracion configuracion, IComprobantesNoRelacionadosService comprobantesNoRelacionadosService = null)
        {
            _comprobantesNoRelacionadosService = new ComprobantesNoRelacionadosService(connection, configuracion);
            _connection = connection;
        }

        /// <summary>
        /// Returns null unless the whole chain succeeds, which needs both inputs, a query that is
        /// not Desatendido, at least one pending comprobante, an OK dialog and a non-null folio
        /// list. Any exception reaches the caller as a new Exception with only the original
        /// message.
        /// </summary>
        public Common.src.Model.ResumenDescargaTotal ImplementacionRelacionNoEncontrados(
            ConsultaParametrosCS? parametros, IWSConsumerFactory wsConsumerFactory)
        {
            Common.src.Model.ResumenDescargaTotal? resumenDescargaTotal = null;
            try
            {
                if (parametros is not null && wsConsumerFactory is not null)
                {
                    if (parametros.TipoConfiguracion != Common.src.Enum.TipoConfiguracionConsulta.Desatendido)
                    {
                        // The form is shown only when at least one comprobante is pending.
                        var comprobantesNo = _comprobantesNoRelacionadosService.getAll().ToList();
                        if (comprobantesNo.Count() > 0)
                        {
                            FormFoliosRelacionados formFoliosRelacionados =
                        new FormFoliosRelacionados(_connection);
                            // Blocks until the user closes the form; the outcome is read from its
                            // _dialogResult field, not from the ShowDialog return value.
                            formFoliosRelacionados.ShowDialog();
                            if (formFoliosRelacionados._dialogResult == DialogResult.OK)
                            {
                                var listaFolios = formFoliosRelacionados.listaFolios;
                                if (listaFolios is not null)
                                {

                                    // Changes the caller's parametros. Afterwards they describe an
                                    // FOLIO query of only the chosen folios, not a bulk
                                    // export.
                                    parametros.Folios = listaFolios;
                                    parametros.TipoConfiguracion = Common.src.Enum.TipoConfiguracionConsulta.FOLIO;
                                    parametros.IsExportacionMasiva = false;
                                    var consumerWS = wsConsumerFactory.consumer(parametros, _connection);
                                    // A null consumer gives a null result.
                                    resumenDescargaTotal = consumerWS?.getResumenDesgarTotal();
                                    // Every transaction of this folio query is counted as new:
                                    // NuevasTransacciones is set to Transacciones, so 4 and 4.
                                    if (resumenDescargaTotal is not null)
                                        resumenDescargaTotal.NuevasTransacciones = resumenDescargaTotal.Transacciones;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return resumenDescargaTotal;
        }
        /// <summary>
        /// Same flow as ImplementacionRelacionNoEncontrados, but the comprobantes and the consumer
        /// are awaited. The dialog is still opened with ShowDialog and blocks the thread running
        /// the method.
        /// </summary>
        public async Task<Common.src.Model.ResumenDescargaTotal> ImplementacionRelacionNoEncontradosAsync(
            ConsultaParametrosCS? parametros, IWSConsumerFactory wsConsumerFactory)
        {
            Common.src.Model.ResumenDescargaTotal? resumenDescargaTotal = null;
            try
            {
                if (parametros is not null && wsConsumerFactory is not null)
                {
                    if (parametros.TipoConfiguracion != Common.src.Enum.TipoConfiguracionConsulta.Desatendido)
                    {
                        var comprobantesNo = await _comprobantesNoRelacionadosService.getAllAsync();
                        if (comprobantesNo.ToList().Count() > 0)
                        {
                            FormFoliosRelacionados formFoliosRelacionados =
                        new FormFoliosRelacionados(_connection);
                            formFoliosRelacionados.ShowDialog();
                            if (formFoliosRelacionados._dialogResult == DialogResult.OK)
                            {
                                var listaFolios = formFoliosRelacionados.listaFolios;
                                if (listaFolios is not null)
                                {

                                    // Same rewrite of the caller's parametros as in the
                                    // synchronous method.
                                    parametros.Folios = listaFolios;
                                    parametros.TipoConfiguracion = Common.src.Enum.TipoConfiguracionConsulta.FOLIO;
                                    parametros.IsExportacionMasiva = false;
                                    var consumerWS = await wsConsumerFactory.consumerAsync(parametros, _connection);
                                    resumenDescargaTotal = consumerWS?.getResumenDesgarTotal();
                                    if (resumenDescargaTotal is not null)
                                        resumenDescargaTotal.NuevasTransacciones = resumenDescargaTotal.Transacciones;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return resumenDescargaTotal;
        }
    }
}
