/*
 * Imports a ZIP of downloaded CFDI data. The archive is unpacked into the CSRV2 folder, the
 * Metadatos.csv inside it is read row by row, and each row is matched to an unpacked XML file by
 * UUID or by file name. Rows are routed by TipoDescarga: CIEC rows are rebuilt as a CFDIMeta and
 * sent to the processing service with or without an XML, while other rows are sent only when their
 * XML exists. A progress window runs over the whole import and is stopped on success and on
 * failure, and a final notice reports how many XMLs and metadata-only rows were imported.
 */
using Common.src.Contractos.AccesoDatos;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.IO.FileStream.ZIP;
using Common.src.Model.Certificados;
using Common.src.Utilerias;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Contratos.ZIP;
using Negocio.src.Servicio;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Servicio.ZIP;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using SATCDescargaMasivaService = SolsaRen;
using Negocio.src.Builder;
using CFDI.src.Complementos.IO;
using Negocio;

namespace TalleVex.src.Impl.ImportarCSRV2
{
    /// <summary>
    /// Holds the connection, processing service and progress window shared by procesar and the
    /// per-row loaders; procesar is the entry point.
    /// </summary>
    public  class ImplCSRV2Importacion
    {
        private readonly IZIPServiceDescompProvider? _zIPServiceDescompProvider;
        private IDbConnection _connection;
        private DoWorkerFormInfoCarga _doWorker;
        private IWSProcesarService _procesarService;
        /// <summary>
        /// Read from Startup when the instance is created and added to every processing request
        /// built by loadCIEC and loadFIEL.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion = Startup.Configuracion;
        /// <summary>
        /// Archives are unpacked into the CSRV2 folder.
        /// </summary>
        public string pathDescompresion = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.CSRV2);
        /// <summary>
        /// When no processing service is given, a WSProcesarService built with null is used;
        /// callers may pass their own.
        /// </summary>
        public ImplCSRV2Importacion(IDbConnection connection, IWSProcesarService? procesarService =  null)
        {
            _connection = connection;
            _procesarService = procesarService ?? new WSProcesarService(null);
            _doWorker = new DoWorkerFormInfoCarga();
        }
        /// <summary>
        /// Runs the whole import for one archive. A validation error, or any failure while
        /// unpacking, reading or processing, stops the loop at that row, after earlier rows have
        /// already been handed to the processing service. The caller then gets a new Exception
        /// carrying only the original message.
        /// </summary>
        public void procesar(string pathZIP) {
            // totalCFDIRegistros is the number of CSV rows, totalCFDI the rows typed XML, and
            // totalMetadata the rows with no existing XML file, so a row typed XML whose file is
            // missing counts in both.
            int totalCFDIRegistros = 0;
            int totalCFDI = 0;
            int totalMetadata = 0;
            bool isMetadata = false;
            List<MetadataCSRV2> listMetadataCSRV2 = new();
            List<MetadataCSRV2> listLogsProcesados = new();
            // 1-based position of the current row in the progress text; for example, the third of
            // 10 rows shows "3 - 10".
            int totalContrato = 1;
            try
            {
                // A fresh progress window is made for each call, replacing the one made in the
                // constructor.
                _doWorker = new DoWorkerFormInfoCarga();
                _doWorker.startThread();
                _doWorker.Mensaje = "¡Procesando los datos!";
                if (pathZIP is null)
                {
                    throw new Exception("La ruta del archivo ZIP es vacia o nula");
                }
                if (!File.Exists(pathZIP))
                {
                    throw new Exception("El archivo ZIP no existe");
                }
                // The comparison is ordinal and case-sensitive, so a name ending in .ZIP or .Zip
                // is rejected.
                if (!Path.GetExtension(pathZIP).Equals(".zip"))
                {
                    throw new Exception("El archivo no es un ZIP");
                }

                IZIPCSRV2Service zIPCSRV2Service = new ZIPCSRV2Service(_zIPServiceDescompProvider);
                // Unpacking must come before any reading; the CSV path below is built on the same
                // pathDescompresion.
                zIPCSRV2Service.descomprimir(pathZIP, pathDescompresion);

                Common.src.Contractos.AccesoDatos.IConfiguracionCSReporterV2ReaderCSV configuracionCSReporterReaderCSV = new AccesoDatosCSV.ConfiguracionCSReporterV2ReaderCSV();
                // Relative to the unpacked archive (CSV\Metadatos.csv), joined with the platform's
                // separator; the CSV must sit at exactly this location.
                var dirCSV = Path.Combine("CSV", "Metadatos.csv");
                var pathCSV = Path.Combine(pathDescompresion, dirCSV);
                // Count() below enumerates this sequence once, and the foreach enumerates it
                // again.
                IEnumerable<MetadataCSRV2> enumerableMetadata = configuracionCSReporterReaderCSV.readCSV(pathCSV);
                totalCFDIRegistros = enumerableMetadata.Count();

                List<string?> listPathArchivosCSRV2 = zIPCSRV2Service.getAllDirFiles();

                foreach (var metadata in enumerableMetadata)
                {
                    string uriXML = "";
                    isMetadata = false;
                    Common.Loggin.LoggerService.LogDebug($"Procesando el uuid {metadata.UUID}");
                    // Only rows typed XML look for a file; for any other row uriXML stays empty
                    // and the row is treated as metadata.
                    if (metadata.TipoCFDI == "XML")
                    {
                        // The lower-cased UUID is matched first as a substring of each path, then
                        // the XML file name from the CSV is tried. Find returns null when nothing
                        // matches.
                        uriXML = listPathArchivosCSRV2.Find(x => x.Contains(metadata.UUID.ToLower()));
                        if (uriXML == null)
                        {
                            uriXML = listPathArchivosCSRV2.Find(x => x.Contains(metadata.NombreXML));
                        }
                        totalCFDI++;
                    }
                    // File.Exists is false for an empty or null path, so an unmatched row, or one
                    // not typed XML, is flagged as metadata-only. For example, a row typed XML
                    // whose UUID and name match no unpacked file adds 1 to totalCFDI and 1 to
                    // totalMetadata.
                    if (!File.Exists(uriXML))
                    {
                        isMetadata = true;
                        totalMetadata++;
                    }
                    // Rows whose TipoDescarga equals the CIEC enum name go to loadCIEC; every
                    // other value, including an empty one, goes to loadFIEL.
                    if (metadata.TipoDescarga == TipoCredencial.CIEC.ToString())
                    {
                        loadCIEC(metadata, uriXML, totalCFDIRegistros, isMetadata);
                    }
                    else
                    {
                        loadFIEL(metadata, uriXML, isMetadata);
                    }
                    _doWorker.Mensaje = $"Leídos hasta el momento: {totalContrato} - {totalCFDIRegistros}{Environment.NewLine}UUID: {metadata.UUID.ToUpper()}";
                    Common.Loggin.LoggerService.LogInfo($"folio :{metadata.UUID.ToUpper()} Leídos hasta el momento: {totalContrato} - {totalCFDIRegistros}");
                    totalContrato++;
                }
                _doWorker.stopThread();
                FormNotificacionConsulta.confirmacionForm($"Se importaron {totalCFDI.ToString()} XMLs y {totalMetadata.ToString()} metadatos exitosamente");
            }
            catch(Exception ex)
            {
                // The progress window is closed before the error goes to the caller.
                _doWorker.stopThread();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the CSV row as the gateway's CFDIMeta and tags the request with TipoOrigen
        /// WS_CS and TipoDescargaWS WS_Gateway_CS. uriXML goes into both the meta url and the XML
        /// path and may be empty or null for a metadata-only row. totalCFDI here receives the count
        /// of all CSV rows, not the XML count.
        /// </summary>
        private void loadCIEC(MetadataCSRV2 metadataCSRV2, string uriXML, int totalCFDI, bool isMetadata)
        {
            SATCDescargaMasivaService.CFDIEmpresaFiscal RFCEmisor = new SATCDescargaMasivaService.CFDIEmpresaFiscal() { rfc = metadataCSRV2.RFCEmisor, razonSocial = metadataCSRV2.RazonSocialEmisor };
            SATCDescargaMasivaService.CFDIEmpresaFiscal RFCReceptor = new SATCDescargaMasivaService.CFDIEmpresaFiscal()
            { rfc = metadataCSRV2.RFCReceptor, razonSocial = metadataCSRV2.RazonSocialReceptor };
            SATCDescargaMasivaService.RFC RFCPACCertificado = new SATCDescargaMasivaService.RFC() { rfc = metadataCSRV2.PACCertificador };
            SATCDescargaMasivaService.CFDIMeta cFDIMeta = new SATCDescargaMasivaService.CFDIMeta()
            {
                folio = metadataCSRV2.UUID,
                emisor = RFCEmisor,
                receptor = RFCReceptor,
                PACCertificador = RFCPACCertificado,
                status = metadataCSRV2.Status,
                tipo = metadataCSRV2.Tipo,
                total = metadataCSRV2.Total,
                url = uriXML,
                fechaEmision = metadataCSRV2.FechaEmision,
                fechaCertificacion = metadataCSRV2.FechaCertificacion,
                // An empty cell is a CFDI with no cancellation date (null, as the gateway sends it).
                fechaCancelacion = String.IsNullOrEmpty(metadataCSRV2.FechaCancelacion) ? null : metadataCSRV2.FechaCancelacion,
            };
            var parametros = new ParametrosManagerCSReporter();
            parametros.addConnection(_connection);
            parametros.addCFDIMetaWSSAT(cFDIMeta);
            parametros.addPathXML(uriXML);
            parametros.addIsTipoListado("1");
            parametros.addConfiguracion(_configuracion);
            parametros.addUUIDConsulta("");
            parametros.addIsMetadata(isMetadata);
            parametros.addRFCEmpresa("");
            parametros.addTotalCFDI(totalCFDI);
            parametros.addTipoOrigen(TipoOrigen.WS_CS);
            parametros.addTipoDescargaWS(Common.Enum.TipoDescargaWS.WS_Gateway_CS);
            parametros.addIsExportarXML(false);
            parametros.addStatus(metadataCSRV2.Status);
            // An unrecognised Movimiento yields an empty string, as parseMovimiento shows.
            parametros.addMovimiendo(parseMovimiento(metadataCSRV2.Movimiento));
            _procesarService.procesar(parametros);
        }
        /// <summary>
        /// Without an XML, a non-CIEC row is only logged and skipped. With one, the XML is sent
        /// tagged WS_SAT, with no CFDIMeta, status or metadata flag.
        /// </summary>
        private void loadFIEL(MetadataCSRV2 metadataCSRV2, string urlXMl, bool isMetadata)
        {
            if (isMetadata == true)
            {
                Common.Loggin.LoggerService.LogInfo("No se puede procesar la metadata de la FIEL | folio:" + metadataCSRV2.UUID);
            }
            else
            {
                var parametros = new ParametrosManagerCSReporter();
                parametros.addConnection(_connection);
                parametros.addPathXML(urlXMl);
                parametros.addIsTipoListado("1");
                parametros.addConfiguracion(_configuracion);
                parametros.addUUIDConsulta("");
                parametros.addRFCEmpresa("");
                parametros.addTipoOrigen(TipoOrigen.WS_SAT);
                parametros.addIsExportarXML(false);
                parametros.addMovimiendo(parseMovimiento(metadataCSRV2.Movimiento));
                _procesarService.procesar(parametros);
            }
        }

        /// <summary>
        /// Maps the CSV texts RECIBIDAS and EMITIDAS, matched exactly and case-sensitively, through
        /// ParseMovimiento. Any other value, null included, returns an empty string.
        /// </summary>
        private string parseMovimiento(string movimiento)
        {
            string newMovimiento = "";
            if (movimiento == "RECIBIDAS")
            {
                newMovimiento = Common.Enum.ParseMovimiento.parseSATMovimientoStringToString(Common.Enum.Movimiento.RECIBIDAS);
            }
            if (movimiento == "EMITIDAS")
            {
                newMovimiento = Common.Enum.ParseMovimiento.parseSATMovimientoStringToString(Common.Enum.Movimiento.EMITIDAS);
            }
            return newMovimiento;
        }
    }
}
