/*
 * Copies one XML file into an export folder built from the parameters, and can first generate a
 * PDF next to it. exportar and exportarAsync follow the same steps: check that the source exists,
 * build and create the folder, record it in PathDirectory, form an uppercased file name, produce
 * the PDF, remove any existing destination file, copy, and report success. Every exception is
 * logged and becomes a false result. Only the async variant can rename the files from configured
 * name parts. File and directory access goes through services supplied to the constructor, and
 * PathDirectory keeps the last folder between calls.
 */
namespace Negocio.Impl.ExportacionMasiva
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Common.src.Enum;
    using Common.Loggin;
    using Common.src.Utilerias;
    using Common.src.Model.Configuraciones;
    using Negocio.src.Models.Builders;

    using Common.src.IO;
    using Negocio.src.Impl.ExportacionMasiva;
    using Negocio.src.Servicio.PDF;
    using Common.src.Model.Catalogos;

    public class ExportacionMasivaImpl : IExportacionMasivaImpl
    {
        /// <summary>
        /// Folder of the latest export. It is set before the copy, so after a failure it can still
        /// name the folder that was just created.
        /// </summary>
        public string PathDirectory { get; set; } = "";

        IDirectoryService _directoryService;
        IFileService _fileService;
        private bool? _isRetencion = null;

        /// <summary>
        /// Null services are replaced by the concrete DirectoryService and FileService, so tests
        /// can inject fakes. isRetencion is stored and passed to every PDF this instance generates.
        /// </summary>
        public ExportacionMasivaImpl(bool? isRetencion = null, IDirectoryService directoryService = null, IFileService fileService = null)
        {
            _directoryService = directoryService ?? new DirectoryService();
            _fileService = fileService ?? new FileService();
            _isRetencion = isRetencion;
        }

        public bool exportar(string pathXML, ParametrosExportacionMasiva parametros)
        {
            bool isOk = false;
            string pathFullXMLDestino = "";
            string pathFullOrigen = "";
            string uuid = "";
            try
            {
                // A missing source throws here, so the catch below logs it and false is returned.
                // The async variant returns false without logging.
                if (!_fileService.Exists(pathXML))
                {
                    throw new Exception("La ruta del XML no esta disponible.");
                }

                // The destination folder is derived entirely from the parameters and is created if
                // absent.
                string path = src.Helpers.GeneraPathExportacionUtil.generarPath(parametros);

                uuid = parametros.Folio;

                if (!_directoryService.Exists(path))
                {
                    _directoryService.CreateDirectoryConPermisos(path);
                }

                PathDirectory = path;

                string nombreArchivo = uuid + ".xml";

                //Patch para que en linux pueda encontrar los xmls en mayusculas
                if (nombreArchivo != null)
                {
                    // Uppercasing then restoring the extension turns "abc-1.xml" into "ABC-1.xml".
                    // Replace acts on every "XML" in the name, so "FACXML.xml" would become
                    // "FACxml.xml".
                    nombreArchivo = nombreArchivo.ToUpper();
                    nombreArchivo = nombreArchivo.Replace("XML", "xml");
                }

                pathFullXMLDestino = Path.Combine(path, nombreArchivo);

                pathFullOrigen = pathXML;
                // Automatic runs use the flag on the parameters. Manual runs read the
                // configuration string, and only the exact lowercase "true" turns PDF generation
                // on.
                if (parametros.IsAutomatico)
                {
                    if (parametros.IsPDF)
                    {
                        // A null status is passed to the PDF service as an empty string.
                        string status = parametros.Status == null ? "" : parametros.Status;
                        generarPDF(pathXML, path, status, parametros.Configuracion, 
                            parametros.LogoModels, isAutomatico: true,
                            fechaCancelacion: parametros?.FechaCancelacion,
                            motivo: parametros?.Motivo,
                            uuidSustuticion: parametros?.UUIDSustitucion);
                    }
                }
                else {
                    if (parametros.Configuracion.ExportacionMasiva.IsPDF == "true")
                    {
                        string status = parametros.Status == null ? "" : parametros.Status;
                        generarPDF(pathXML, path, status, parametros.Configuracion,
                            parametros.LogoModels, isAutomatico: false,
                            fechaCancelacion: parametros?.FechaCancelacion,
                            motivo: parametros?.Motivo,
                            uuidSustuticion: parametros?.UUIDSustitucion);
                    }
                }

                //Validad que no exista el archivo en la carpeta destino antes de eliminar
                if (_fileService.Exists(Path.Combine(pathFullXMLDestino)))
                {
                    // The PDF is generated before this delete and the copy, so a PDF failure
                    // leaves the previous XML in place and the method returns false.
                    _fileService.DeleteFile(pathFullXMLDestino);
                }

                _fileService.CopyFile(pathFullOrigen, pathFullXMLDestino);

                LoggerService.LogInfo("Copiando archivo: " + pathFullXMLDestino + " ", TipoLog.LOG_CONSOLE);

                // Sets a process-wide remoting lease poll interval of five seconds. It runs only
                // when the copy has succeeded.
                System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(5);
                isOk = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                // Permission failures are logged separately from other errors. Both branches
                // swallow the exception and leave isOk false.
                LoggerService.LogError("Error en copiar el archivo en " + pathFullOrigen + " no se tiene permisos | " + ex.Message, TipoLog.LOG_CONSOLE);
            }
            catch (Exception ex)
            {                
                LoggerService.LogError("Error en copiar el archivo en " + pathFullOrigen + " | " + ex.Message, TipoLog.LOG_CONSOLE);
            }
            return isOk;
        }
        
        /// <summary>
        /// Same flow as exportar, but it awaits the PDF generation, the delete and the copy, and it
        /// can rename the output files.
        /// </summary>
        public async Task<bool> exportarAsync(string pathXML, ParametrosExportacionMasiva parametros)
        {
            bool isOk = false;
            string pathFullXMLDestino = "";
            string pathFullOrigen = "";
            string uuid = "";
            try
            {
                if (!_fileService.Exists(pathXML))
                {
                    // Unlike exportar, a missing source returns false here without any log entry.
                    return false;
                }

                string path = src.Helpers.GeneraPathExportacionUtil.generarPath(parametros);

                uuid = parametros.Folio;

                if (!_directoryService.Exists(path))
                {
                    _directoryService.CreateDirectoryConPermisos(path);
                }

                PathDirectory = path;

                string nombreArchivo;
                string nombrePDF = "";
                string nombreXML = "";
                // With renaming on, the PDF always takes the computed name. The XML takes it only
                // when IsRenombrarXML_PDF or IsRenombrarXML is set; otherwise it keeps the folio.
                // With renaming off, nombrePDF stays empty.
                if (parametros.Configuracion.ExportacionMasiva.IsRenombrarArchivo == true)
                {
                    // NombresUsados is a comma-separated list of name parts. It is written back
                    // into the caller's parametros.Nombres before the renaming helper reads it.
                    string[] listaNombres = parametros?.Configuracion?.ExportacionMasiva?.NombresUsados?.Split(',');
                    parametros.Nombres = listaNombres;
                    var nombreArchivo_ = src.Helpers.RenombrarArchivoUtil.renombramientoArchivo(parametros);
                    nombrePDF = nombreArchivo_;
                    if (parametros.Configuracion.ExportacionMasiva.IsRenombrarXML_PDF || parametros.Configuracion.ExportacionMasiva.IsRenombrarXML)
                    {
                        nombreArchivo = nombreArchivo_ + ".xml";
                    }
                    else
                    {
                        nombreArchivo = uuid + ".xml";
                    }
                }
                else {
                    nombreArchivo = uuid + ".xml";
                }
                
                //Patch para que en linux pueda encontrar los xmls en mayusculas
                if(nombreArchivo != null)
                {
                    // The casing rule of exportar is applied to the name chosen above, so a
                    // renamed XML is uppercased too.
                    nombreXML = nombreArchivo.ToUpper();
                    nombreXML = nombreXML.Replace("XML", "xml");
                }

                pathFullXMLDestino = Path.Combine(path, nombreXML);

                pathFullOrigen = pathXML;
                if (parametros.IsAutomatico)
                {
                    if (parametros.IsPDF)
                    {
                        string status = parametros.Status == null ? "" : parametros.Status;
                        // The computed PDF name travels as renombramiento. An empty value is
                        // passed whenever renaming is off.
                        await generarPDFAsync(pathXML, path, status, parametros.Configuracion, 
                            parametros.LogoModels, isAutomatico: true, 
                            fechaCancelacion: parametros?.FechaCancelacion, 
                            motivo: parametros?.Motivo, 
                            uuidSustuticion: parametros?.UUIDSustitucion, 
                            isRetencion: _isRetencion,
                            renombramiento: nombrePDF);
                    }
                }
                else
                {
                    if (parametros.Configuracion.ExportacionMasiva.IsPDF == "true")
                    {
                        string status = parametros.Status == null ? "" : parametros.Status;
                        await generarPDFAsync(pathXML, path, status, parametros.Configuracion, 
                            parametros.LogoModels, isAutomatico: false, 
                            fechaCancelacion: parametros?.FechaCancelacion,
                            motivo: parametros?.Motivo,
                            uuidSustuticion: parametros?.UUIDSustitucion,
                            isRetencion: _isRetencion,
                            renombramiento: nombrePDF);
                    }
                }

                //Valida que no exista el archivo en la carpeta destino antes de eliminar
                if (_fileService.Exists(Path.Combine(pathFullXMLDestino)))
                {
                    // The existing destination is removed before the copy, so a file from an
                    // earlier export of the same name is replaced.
                    await _fileService.DeleteFileAsync(pathFullXMLDestino);
                }

                await _fileService.CopyFileAsync(pathFullOrigen, pathFullXMLDestino);

                LoggerService.LogInfo("Copiando archivo: " + pathFullXMLDestino + " ", TipoLog.LOG_CONSOLE);

                System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(5);
                isOk = true;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                LoggerService.LogError("Error en copiar el archivo en " + pathFullOrigen + " no se tiene permisos | " + ex.Message, TipoLog.LOG_CONSOLE);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en copiar el archivo en " + pathFullOrigen + " | " + ex.Message, TipoLog.LOG_CONSOLE);
            }
            return isOk;
        }

        /// <summary>
        /// Builds a PDFService for this one XML and runs it synchronously. It never passes a
        /// rename, so the PDF service's own naming applies.
        /// </summary>
        private void generarPDF(
            string rutaXML, 
            string rutaPath, 
            string Status, 
            Configuracion configuracion, 
            IEnumerable<LogoModel> listLogos = null, 
            bool? isAutomatico = null, 
            string fechaCancelacion = null, 
            string motivo = null, 
            string uuidSustuticion = null)
        {
            IPDFService iPDFImp = new src.Servicio.PDF.PDFService(
                rutaXML,
                rutaPath,
                configuracion,
                listLogos,
                status: Status,
                isAutomatico: isAutomatico,
                fechaCancelacion: fechaCancelacion,
                motivo: motivo,
                uuidSustuticion: uuidSustuticion,
                isRetencion: _isRetencion
             );
            iPDFImp.generar();
        }

        private async Task generarPDFAsync(
            string rutaXML, 
            string rutaPath, 
            string Status, 
            Configuracion configuracion, 
            IEnumerable<LogoModel> listLogos = null, 
            bool? isAutomatico = null, 
            string fechaCancelacion = null, 
            string motivo = null, 
            string uuidSustuticion = null,
            bool? isRetencion = null,
            string renombramiento = null)
        {
            // The retention flag comes from the value given to the constructor, not from the
            // isRetencion argument.
            IPDFService iPDFImp = new src.Servicio.PDF.PDFService(
                urlXML: rutaXML,
                rutaPath: rutaPath,
                configuracion: configuracion,
                listLogos: listLogos,
                status: Status,
                isAutomatico: isAutomatico,
                fechaCancelacion: fechaCancelacion,
                motivo: motivo,
                uuidSustuticion: uuidSustuticion,
                isRetencion: _isRetencion,
                renombramiento: renombramiento
             );
            await iPDFImp.generarAsync();
        }
    }
}
