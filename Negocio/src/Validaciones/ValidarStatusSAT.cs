/*
 * Looks up a CFDI comprobante's status through an IStatusSATService, with sync and async forms of
 * each lookup. The lookup either stores VIGENTE or CANCELADO for getStatus, or returns the
 * service's MetaStatus. Every query method builds the same parameters from the comprobante, adds a
 * ProxyModel when the configuration enables a proxy, and then calls the service. Exceptions are
 * caught and logged inside each method. validar or validarAsync must run before getStatus returns
 * anything but SIN_ESTATUS; the metadata methods do not touch status.
 */
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using ConsultaEstatusCFDI;
using Negocio.src.Servicio.StatusSAT;
using System;
using System.Threading.Tasks;

namespace Negocio.src.Validaciones
{
    public class ValidarStatusSAT
    {
        private readonly Comprobante _comprobante;
        private readonly Common.src.Model.Configuraciones.Configuracion configuracion;
        private IStatusSATService _statusService;
        /// <summary>
        /// Starts as SIN_ESTATUS and keeps that value until a query succeeds; a failed query leaves
        /// whatever the last successful one set.
        /// </summary>
        private string status = "SIN_ESTATUS";

        /// <summary>
        /// When no service is passed, a StatusSATService built with two null arguments is used, so
        /// every query method has a service to call.
        /// </summary>
        public ValidarStatusSAT(Comprobante comprobante, Common.src.Model.Configuraciones.Configuracion configuracion, IStatusSATService statusService = null)
        {
            _comprobante = comprobante;
            this.configuracion = configuracion;
            _statusService = statusService ?? new StatusSATService(null, null);
        }

        public void validar()
        {
            try
            {
                // The throw sits inside the try, so a null comprobante is logged by the catch
                // below and does not reach the caller.
                if (_comprobante == null)
                {
                    throw new ArgumentNullException("El comprobante de la API CFDI, no debe venir nula");
                }
                // The query carries the issuer RFC, the receiver RFC, the total as text and the
                // uppercase UUID; a null anywhere along these getter chains throws and is logged
                // the same way.
                ParametrosConsultaModel parametros = new ParametrosConsultaModel
                {
                    rfcEmisor = _comprobante.getEmisor().getRFC().getRFC(),
                    rfcReceptor = _comprobante.getReceptor().getRFC().getRFC(),
                    total = Convert.ToString(_comprobante.getDivisa().getTotal()),
                    uuid = _comprobante.getTimbreFiscal().getUUID().getUUIDMayusculas()
                };
                if (configuracion.Proxy != null)
                {
                    // Only the exact lowercase string "true" turns on the proxy; "True" or a null
                    // value leave the query without a ProxyModel.
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        // A port that Convert.ToInt32 cannot parse throws here, which abandons the
                        // whole query and leaves status unchanged.
                        ProxyModel proxyModel = new ProxyModel
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true
                        };
                        parametros.ProxyModel = proxyModel;
                    }
                }
                // The boolean from find maps false to VIGENTE and true to CANCELADO, replacing any
                // earlier status.
                bool isStatus = _statusService.find(parametros);
                if (!isStatus)
                {
                    this.status = "VIGENTE";
                }
                else
                {
                    this.status = "CANCELADO";
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the LOG_INFO type and swallowed; callers see no exception
                // and must read getStatus, which keeps its previous value.
                LoggerService.LogError("Error en validar el estatus SAT | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Takes the same steps as validar but awaits findAsync; an exception from the awaited call
        /// lands in the same catch, so the returned task completes normally.
        /// </summary>
        public async Task validarAsync()
        {
            try
            {
                if (_comprobante == null)
                {
                    throw new ArgumentNullException("El comprobante de la API CFDI, no debe venir nula");
                }
                ParametrosConsultaModel parametros = new ParametrosConsultaModel
                {
                    rfcEmisor = _comprobante.getEmisor().getRFC().getRFC(),
                    rfcReceptor = _comprobante.getReceptor().getRFC().getRFC(),
                    total = Convert.ToString(_comprobante.getDivisa().getTotal()),
                    uuid = _comprobante.getTimbreFiscal().getUUID().getUUIDMayusculas()
                };
                if (configuracion.Proxy != null)
                {
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true
                        };
                        parametros.ProxyModel = proxyModel;
                    }
                }
                bool isStatus = await _statusService.findAsync(parametros);
                if (!isStatus)
                {
                    this.status = "VIGENTE";
                }
                else
                {
                    this.status = "CANCELADO";
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en validar el estatus SAT | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Returns SIN_ESTATUS until validar or validarAsync succeeds, and the last successful
        /// result after that.
        /// </summary>
        public string getStatus()
        {
            return this.status;
        }
        /// <summary>
        /// Builds the same query as validar and returns the service's MetaStatus, or null when the
        /// comprobante, the proxy port or the service call fails.
        /// </summary>
        public async Task<MetaStatus> obtenerMetadataEstatusAsync() {
            MetaStatus meta = null;
            try
            {
                if (_comprobante == null)
                {
                    throw new ArgumentNullException("El comprobante de la API CFDI, no debe venir nula");
                }
                ParametrosConsultaModel parametros = new ParametrosConsultaModel
                {
                    rfcEmisor = _comprobante.getEmisor().getRFC().getRFC(),
                    rfcReceptor = _comprobante.getReceptor().getRFC().getRFC(),
                    total = Convert.ToString(_comprobante.getDivisa().getTotal()),
                    uuid = _comprobante.getTimbreFiscal().getUUID().getUUIDMayusculas()
                };
                if (configuracion.Proxy != null)
                {
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true
                        };
                        parametros.ProxyModel = proxyModel;
                    }
                }
                meta = await _statusService.getMetadataEstatusdAsync(parametros);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en validar el estatus SAT | " + ex.Message, TipoLog.LOG_INFO);
            }
            // meta is still null here if anything above threw, so callers must check for null.
            return meta;
        }

        /// <summary>
        /// Synchronous twin of obtenerMetadataEstatusAsync: it calls getMetadataEstatus and returns
        /// null on any failure.
        /// </summary>
        public MetaStatus obtenerMetadataEstatus() {
            MetaStatus meta = null;
            try
            {
                if (_comprobante == null)
                {
                    throw new ArgumentNullException("El comprobante de la API CFDI, no debe venir nula");
                }
                ParametrosConsultaModel parametros = new ParametrosConsultaModel
                {
                    rfcEmisor = _comprobante.getEmisor().getRFC().getRFC(),
                    rfcReceptor = _comprobante.getReceptor().getRFC().getRFC(),
                    total = Convert.ToString(_comprobante.getDivisa().getTotal()),
                    uuid = _comprobante.getTimbreFiscal().getUUID().getUUIDMayusculas()
                };
                if (configuracion.Proxy != null)
                {
                    if (configuracion.Proxy.IsProxy == "true")
                    {
                        ProxyModel proxyModel = new ProxyModel
                        {
                            Host = configuracion.Proxy.Host,
                            Port = Convert.ToInt32(configuracion.Proxy.Port),
                            IsProxy = true
                        };
                        parametros.ProxyModel = proxyModel;
                    }
                }
                meta = _statusService.getMetadataEstatus(parametros);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en validar el estatus SAT | " + ex.Message, TipoLog.LOG_INFO);
            }
            return meta;
        }
    }
}
