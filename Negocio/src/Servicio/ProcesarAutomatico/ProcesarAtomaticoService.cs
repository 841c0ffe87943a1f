/*
 * Runs an unattended batch over a folder of XMLs. procesarAsync first stores the failed-company
 * list and the new-version flag in the configuration and saves it. It loads logos only when PDFs
 * are requested and turns the RFC list into EmpresaModel objects; these shared fields are then fed
 * to every file. Each XML under the folder, optionally limited to recent ones, goes to the WS
 * processing service with a batch GUID common to the whole run. When export is on,
 * exportarXMLAsync looks the CFDI up in the SAT table and copies it through ExportacionMasivaImpl,
 * and any failure stops the loop and is rethrown.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.ParametrosAutomatico;
using Common.src.Utilerias;
using Negocio.Impl.ExportacionMasiva;
using Negocio.src.Builder;
using Negocio.src.Contratos;
using Negocio.src.Contratos.ConfiguracionData;
using Negocio.src.Impl.ExportacionMasiva;
using Negocio.src.Servicio.CatalogoService;
using Negocio.src.Servicio.ConfiguracionData;
using Negocio.src.Servicio.WS_CS;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.ProcesarAutomatico
{
    public class ProcesarAtomaticoService
    {
        private IDbConnection _connection;
        private Configuracion _configuracion;
        private IWSProcesarService _procesarService;
        private ParametrosAutomatico _parametrosAutomatico;
        /// <summary>
        /// Holds only the result of the latest file processed; each iteration overwrites it.
        /// </summary>
        private bool isCorrecto;
        private ICFDISATService _CFDISATService;
        private LogoService _logoService;
        /// <summary>
        /// Static, so the log folder path is resolved once per process, when the type is first
        /// used.
        /// </summary>
        private static string logConfig = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.log);
        private IEnumerable<EmpresaModel> _empresas;
        private readonly IConfiguracionService _configuracionService;
        /// <summary>
        /// Stays null unless isPDF is set, yet it is still passed into every file's parameters.
        /// </summary>
        private IEnumerable<Common.src.Model.Catalogos.LogoModel> _logos;

        /// <summary>
        /// The configuration must be non-null and have Extras set, because procesarAsync writes
        /// into it before anything else.
        /// </summary>
        public ProcesarAtomaticoService(IDbConnection connection, Configuracion configuracion, ParametrosAutomatico parametrosAutomatico, IWSProcesarService procesarService = null, IConfiguracionService configuracionService = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _parametrosAutomatico = parametrosAutomatico;
            _procesarService = procesarService ?? new WSProcesarService();
            _CFDISATService = new CFDISATService(_connection, configuracion);
            _logoService = new LogoService(_connection, configuracion);
            _configuracionService = configuracionService ?? new ConfiguracionService();
        }


        public async Task procesarAsync()
        {
             
            // Runs before the null check below, so a null parameter set writes null into both
            // Extras fields and saves that.
            SetConfiguracion_EmpresaFallida_NuevaVersion();

            int totalXML = 0;
            List<string> listaXMLs = new List<string>();
            int count = 1;
            if (_parametrosAutomatico != null)
            {
                if (_parametrosAutomatico.isPDF)
                {
                    await getLogos();
                }

                await mapearEmpresa();

                string pathCarpeta = _parametrosAutomatico.rutaCarpeta;
                try
                {

                    if (pathCarpeta == null)
                    {
                        throw new Exception("La ruta de la carpeta es vacia o nula");
                    }
                    int dias = 0;
                    if (_parametrosAutomatico.diasAtrasXMLDescargados != null)
                    {
                        // Int32.Parse throws FormatException on non-numeric text, and the catch
                        // below turns that into a plain Exception. A null value keeps dias at 0,
                        // which means no age filter.
                        dias = Int32.Parse(_parametrosAutomatico.diasAtrasXMLDescargados);
                    }
                    DirectoryInfo objDirectoryInfo = new DirectoryInfo(@pathCarpeta);
                    objDirectoryInfo.GetFiles("*.*", SearchOption.TopDirectoryOnly);//Con esta nos movemos sin incluir los directorios
                    FileInfo[] listaXML;
                    if(dias == 0)
                    {
                        listaXML = objDirectoryInfo.GetFiles("*.xml", SearchOption.AllDirectories);//Con esta incluimos los subdirectorios con AllDirectories
                    }else
                    {
                        // Keeps files written within the last dias days: with dias = 3, a file
                        // last written 80 hours ago is skipped while one written 48 hours ago is
                        // processed.
                        listaXML = objDirectoryInfo.GetFiles("*.xml", SearchOption.AllDirectories).Where(f => f.LastWriteTime >= DateTime.Now.AddDays(-dias)).ToArray();
                    }
                        
                    
                    if (listaXML != null)
                    {
                        totalXML = listaXML.Count();

                        // One GUID per run, upper-cased below, so every XML in this batch carries
                        // the same consultation id.
                        string guid = Guid.NewGuid().ToString();

                        foreach (var xml in listaXML)
                        {
                            var uuid = xml.Name.Remove(xml.Name.LastIndexOf("."));


                            LoggerService.LogInfo(String.Format("Procesando el XML:{0}", xml), TipoLog.LOG_INFO);
                            // A new parameter set is built for each file, filled with the shared
                            // connection, configuration, companies and logos plus this file's full
                            // path.
                            ParametrosManagerCSReporter parametrosCSReporter = new ParametrosManagerCSReporter();
                            parametrosCSReporter.addConnection(_connection);
                            parametrosCSReporter.addPathXML(xml.FullName);
                            parametrosCSReporter.addIsTipoListado("2");
                            parametrosCSReporter.addTipoOrigen(TipoOrigen.InformacionLocal);
                            parametrosCSReporter.addTipoProcedencia(TipoProcedencia.DescargaWSSATCS);
                            parametrosCSReporter.addConfiguracion(_configuracion);
                            parametrosCSReporter.addIsExportarXML(_parametrosAutomatico.isExportacion);
                            parametrosCSReporter.addEmpresas(_empresas);
                            parametrosCSReporter.addLogos(_logos);
                            parametrosCSReporter.addMovimiendo(_parametrosAutomatico.movimiento);
                            parametrosCSReporter.addUUIDConsulta(guid.ToUpper());

                                IWSProcesarService wSProcesar = new WSProcesarService();
                                // Awaited inside the loop, so files are processed one at a time.
                                isCorrecto = await wSProcesar.procesarAutomaticoAsync(parametrosCSReporter);

                            
                            

                            if (_parametrosAutomatico.isExportacion)
                            {
                                // Export reads the UUID from this same parameter set after
                                // processing has run on it.
                                await exportarXMLAsync(parametrosCSReporter);
                            }

                            // count starts at 1 and rises after each file, so with 3 files the log
                            // shows 1 - 3, 2 - 3 and 3 - 3.
                            LoggerService.LogInfo("Leídos hasta el momento: " + count.ToString() + " - " + totalXML.ToString() + Environment.NewLine + "uri: " + xml.FullName, TipoLog.LOG_INFO);
                            count += 1;
                        }
                        LoggerService.LogInfo("Se importaron " + totalXML.ToString() + " XMLs exitosamente", TipoLog.LOG_INFO);
                    } else
                    {
                        LoggerService.LogInfo("No se encontraron XMLs para exportar", TipoLog.LOG_INFO);
                    }

                }
                catch (Exception ex)
                {
                    // Any failure aborts the remaining files, and the caller gets a new Exception
                    // carrying only the original message.
                    LoggerService.LogError("Error al procesar los XMLs importados: " + ex.Message, TipoLog.LOG_INFO);
                    throw new Exception(ex.Message);
                }

            }

        }


        /// <summary>
        /// Returns without exporting when the parameters, the comprobante's UUID or the SAT record
        /// is missing. The UUID is read upper-cased and looked up in the SAT table. The stored
        /// movement wins, and the run's default movimiento is used only when the stored one is null
        /// or empty.
        /// </summary>
        public async Task exportarXMLAsync(ParametrosManagerCSReporter parametrosCSReporter)
        {
            if (parametrosCSReporter == null) { return; }
            string uuid = parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID().getUUIDMayusculas();
            if (String.IsNullOrWhiteSpace(uuid)) { return; }
            Common.src.Entidades.CFDI_SAT cfdi = await _CFDISATService.getAsync(uuid);
            string movimiento = "";
            if (cfdi != null)
            {
                movimiento = cfdi.Movimiento;
                if (String.IsNullOrEmpty(movimiento))
                {
                    //Movimiento no encontrado
                    movimiento = _parametrosAutomatico.movimiento;
                }

                if (_parametrosAutomatico.isExportacion)
                {
                    // CarpetasUsadas is split on commas, so "A,B" yields folders A and B, and a
                    // null value leaves Carpetas null. The remaining fields come from the SAT
                    // record, not from the XML file.
                    ParametrosExportacionMasiva parametros = new ParametrosExportacionMasiva
                    {
                        Carpetas = _parametrosAutomatico?.CarpetasUsadas?.Split(','),
                        Path = _parametrosAutomatico?.pathBase,
                        Folio = cfdi?.UUID,
                        RFCEmisor = cfdi?.RFC_Emisor,
                        RFCReceptor = cfdi?.RFC_Receptor,
                        Serie = cfdi?.Serie,
                        FolioComprobante = cfdi?.Folio,
                        Tipo = cfdi?.TipoComprobante,
                        Verion = cfdi?.Version,
                        Fecha = cfdi.Fecha,
                        Status = cfdi?.Status,
                        Movimiento = movimiento,
                        Configuracion = _configuracion,
                        IsPDF = _parametrosAutomatico.isPDF,
                        LogoModels = _logos,
                        IsAutomatico = true,
                        Empresas = _empresas,
                        RazonSocialEmisor = cfdi?.RazonSocialEmisor,
                        RazonSocialReceptor = cfdi?.RazonSocialReceptor
                        
                    };

                    ExportacionMasivaImpl expImpl = new ExportacionMasivaImpl();
                    // The file exported is the one at the SAT record's PathFull.
                    bool isOK = await expImpl.exportarAsync(cfdi.PathFull, parametros);
                }
            }
        }


        private async Task getLogos()
        {
            this._logos = await _logoService.getAllAsync();
        }

        /// <summary>
        /// Each RFC in ListaEmpresa becomes an EmpresaModel with only RFC filled, and a null list
        /// yields an empty collection rather than null. The work runs on the thread pool and is
        /// awaited before this method returns.
        /// </summary>
        private async Task mapearEmpresa()
        {
            var empresaModel = new List<EmpresaModel>();
            var tasks = Task.Run(async () =>
            {
                if (_parametrosAutomatico.ListaEmpresa != null)
                {
                    foreach (var empresa in _parametrosAutomatico.ListaEmpresa)
                    {
                        empresaModel.Add(new EmpresaModel { RFC = empresa });
                    }
                }
                this._empresas = empresaModel;
            });
            await Task.WhenAll(tasks);

        }


        #region Metodos heredados del otro servicio

        /// <summary>
        /// CIEC downloads come from the CS gateway (WS_CS), e.firma ones from the SAT service (WS_SAT).
        /// When the path contains both markers, the later check wins and the result is WS_SAT.
        /// </summary>
        private TipoOrigen getTipoOrigen(string path)
        {
            TipoOrigen _tipoOrigen = TipoOrigen.WS_SAT;
            // String.Contains is ordinal and case-sensitive, so paths containing only "ciec" or
            // "E.FIRMA" fall back to WS_SAT.
            if (path.Contains("CIEC"))
            {
                _tipoOrigen = TipoOrigen.WS_CS;
            }
            if (path.Contains("e.firma"))
            {
                _tipoOrigen = TipoOrigen.WS_SAT;
            }
            return _tipoOrigen;
        }

        /// <summary>
        /// isNuevaVersion is lower-cased before it is stored. The whole configuration is then
        /// persisted through the configuration service, so the change outlives this run.
        /// </summary>
        private void SetConfiguracion_EmpresaFallida_NuevaVersion()
        {
            _configuracion.Extras.ListaEmpresaFallida = _parametrosAutomatico?.ListaEmpresaFallida;
            _configuracion.Extras.IsNuevaVersionCSAuto = _parametrosAutomatico?.isNuevaVersion.ToLower();
            _configuracionService.save(_configuracion);
        }
        #endregion

    }
}
