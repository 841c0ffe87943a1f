/*
 * Builds a printable PDF from a CFDI or retention XML file, or a summary PDF from SQL search
 * parameters, and then opens it in the system's default viewer. Each entry point checks that the
 * XML exists and starts the progress worker. It then has the factory deserialize the XML into a
 * Comprobante or Retencion, fills a Parametros object and hands it to ImplPDF, whose getUrlpdf
 * gives the file to open. The worker is stopped before the PDF opens and again in every catch.
 * Errors are shown in a message box and logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using CFDI.src;
using CFDI.src.Complementos.IO;
using Common;
using Common.Enum;
using Common.src.IO;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.src.Model.Catalogos;
using Common.src.Model.PDF;
using VersionImpresaPDF.Model;
using TalleVex.src.Utilerias.Worker;
using API.CFDI.src.Retenciones;
using System.Threading.Tasks;
using System.Globalization;
using VersionImpresaPDF.Impl;
using Negocio;

namespace TalleVex.src.Utilerias
{
    public class ProcessPDF : IProcessPDF
    {
        private readonly IFileService _file;
        private IDeserializaCFDIFactory _deserializador;
        private IDoWorker _doWorker;

        /// <summary>
        /// Read from Startup.Configuracion when the instance is created, and passed to every
        /// ImplPDF built here.
        /// </summary>
        private Configuracion configuracion = Startup.Configuracion;
        /// <summary>
        /// Each null dependency is replaced by its concrete default, so callers may pass only the
        /// ones they want to substitute.
        /// </summary>
        public ProcessPDF(IFileService file = null, IDeserializaCFDIFactory deserializaCFDIFactory = null, IDoWorker doWorker = null)
        {
            _file = file ?? new FileService();
            _deserializador = deserializaCFDIFactory ?? new DeserializaCFDIFactory();
            _doWorker = doWorker ?? new DoWorkerFormInfoCarga();
        }

        /// <summary>
        /// The user first picks an output folder. If the dialog is cancelled, the method returns
        /// without generating anything or raising an error.
        /// </summary>
        public void open(string pathXML, string uuid, string status, bool isRetencion, List<LogoModel> listLogos = null, string fechaCancelacion = null, string motivo = null, string uuidSustuticion = null)
        {
            try
            {
                string rutaPath = "";
                string rutaXML = "";
                Comprobante comprobante = null;
                Retencion retencion = null;
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    rutaXML = pathXML;

                    // The existence check comes before startThread, so a missing file goes
                    // straight to the catch without the progress form being shown.
                    if (!_file.Exists(rutaXML))
                    {
                        throw new Exception("El XML no éxiste.");
                    }

                    _doWorker.startThread();
                    _doWorker.Mensaje = "Generando el PDF del UUID " + uuid + " esto puede tardar unos segundos...";
                    rutaPath = folderBrowserDialog.SelectedPath.ToString();

                    // Only one of retencion and comprobante is filled and the other stays null in
                    // Parametros; the branch below picks the matching generator.
                    if (isRetencion) 
                    {
                        retencion = _deserializador.selectTypeOfRetencion(rutaXML);
                        retencion.PathFull = rutaXML;
                        if (!String.IsNullOrWhiteSpace(fechaCancelacion))
                        {
                            // DateTime.Parse uses the current culture; a blank date leaves the
                            // object's existing value.
                            retencion.FechaCancelacion = DateTime.Parse(fechaCancelacion);
                        }
                    } else
                    {
                        comprobante = _deserializador.selectTypeOfCFDI(rutaXML);
                        comprobante.PathFull = rutaXML;
                        if (!String.IsNullOrWhiteSpace(fechaCancelacion))
                        {
                            comprobante.FechaCancelacion = DateTime.Parse(fechaCancelacion);
                        }
                        // Motivo and UUIDRelacion are assigned even when null, so the CFDI object
                        // carries exactly the caller's values.
                        comprobante.Motivo = motivo;
                        comprobante.UUIDRelacion = uuidSustuticion;
                    }

                    Parametros parametros = new Parametros
                    {
                        TipoStatus = ParseStatus.ParseStatusDbToEnum(status),
                        ComprobanteCFDI = comprobante,
                        URLPDF = rutaPath,
                        LogoModels = listLogos,
                        IsRetencion = isRetencion,
                        RetencionCFDI = retencion
                    };

                    VersionImpresaPDF.Impl.IImplPDF pdf = new VersionImpresaPDF.Impl.ImplPDF(parametros, configuracion);

                    if (isRetencion)
                    {
                        // Run off the UI thread's context and wait, so the file exists before it is opened.
                        Task.Run(() => pdf.generarRetencionAsync()).GetAwaiter().GetResult();
                    } else
                    {
                        pdf.generar();
                    }

                    string url = pdf.getUrlpdf();

                    _doWorker.stopThread();

                    // The generated file is opened with its associated program only after the
                    // progress form has been asked to close.
                    Process.Start(url);
                }
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + ex.Message);
            }
        }
        /// <summary>
        /// Without ParametrosBusquedaSQL this renders one CFDI from its XML path. With them it
        /// renders a summary, leaving comprobante null and status empty. A null argument does
        /// nothing.
        /// </summary>
        public void open(ParametrosPDF parametrosPDF)
        {
            try
            {
                string rutaPath = "";
                string rutaXML = "";
                string status = "";
                Comprobante comprobante = null;

                if (parametrosPDF != null)
                {
                    // On this path the output folder always comes from configuration and no dialog
                    // is shown.
                    rutaPath = configuracion.Storage.PathPDFs;
                        
                    if (parametrosPDF.ParametrosBusquedaSQL == null)
                    {
                        rutaXML = parametrosPDF?.PATHXML;
                        status = parametrosPDF.Estatus;

                        if (!_file.Exists(rutaXML))
                        {
                            throw new Exception("El XML no éxiste.");
                        }

                        _doWorker.startThread();
                        _doWorker.Mensaje = "Generando el PDF del UUID " + parametrosPDF?.UUID + " esto puede tardar unos segundos...";

                        comprobante = _deserializador.selectTypeOfCFDI(rutaXML);
                        comprobante.PathFull = rutaXML;
                        // The cancellation date is always converted to text and parsed back with
                        // the current culture, with no blank check.
                        comprobante.FechaCancelacion = DateTime.Parse(parametrosPDF.FechaCancelacion.ToString());
                        comprobante.Motivo = parametrosPDF.Motivo;
                        comprobante.UUIDRelacion = parametrosPDF.UUIDSustitucion;
                    }

                    // With the default DoWorkerFormInfoCarga, startThread does nothing while the
                    // worker is busy, so on the single-CFDI path this only replaces the message
                    // with the summary text.
                    _doWorker.startThread();
                    _doWorker.Mensaje = "Generando el PDF resumen esto puede tardar unos segundos...";

                    Parametros parametros = new Parametros
                    {
                        TipoStatus = ParseStatus.ParseStatusDbToEnum(status),
                        ComprobanteCFDI = comprobante,
                        URLPDF = rutaPath,
                        parametrosBusquedaSQL = parametrosPDF.ParametrosBusquedaSQL,
                        Connection = parametrosPDF.Connection,
                        TipoProcedencia = parametrosPDF.TipoProcedencia,
                        MetadataModels = parametrosPDF.MetadataModels,
                    };

                    VersionImpresaPDF.Impl.IImplPDF pdf = new VersionImpresaPDF.Impl.ImplPDF(parametros, configuracion);

                    pdf.generar();

                    string url = pdf.getUrlpdf();

                    _doWorker.stopThread();

                    Process.Start(url);
                }
            }
            catch (Exception ex)
            {
                _doWorker.stopThread();
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the dialog overload but with no folder dialog: the output folder comes from
        /// configuration and all the work runs inside one Task.Run.
        /// </summary>
        public async Task openAsync(string pathXML, string uuid, string status, bool isRetencion, List<LogoModel> listLogos = null, string fechaCancelacion = null, string motivo = null, string uuidSustuticion = null)
        {
            try
            {
                List<Task> tasks = new List<Task>();
                string rutaPath = "";
                string rutaXML = "";
                string url = "";
                Comprobante comprobante = null;
                Retencion retencion = null;

                rutaXML = pathXML;
                // The list only ever holds this one task. rutaPath, url, comprobante and retencion
                // are captured and assigned inside it, and url is read after the task completes.
                tasks.Add(Task.Run(async () =>
                {
                    if (!_file.Exists(rutaXML))
                    {
                        throw new Exception("El XML no éxiste.");
                    }

                    _doWorker.startThread();
                    _doWorker.Mensaje = "Generando el PDF del UUID " + uuid + " esto puede tardar unos segundos...";
                    rutaPath = configuracion.Storage.PathPDFs;

                    if (isRetencion) 
                    {
                        retencion = _deserializador.selectTypeOfRetencion(rutaXML);
                        retencion.PathFull = rutaXML;
                        // A value equal to the literal shown is treated as no date. Other values
                        // are parsed exactly as day/month/year on a 12-hour clock with the es-MX
                        // AM/PM designator; if that parse fails, the current time is used instead.
                        if (!String.IsNullOrWhiteSpace(fechaCancelacion) && fechaCancelacion != "01/01/0001 12:00:00 a. m.")
                        {
                            CultureInfo culture = new CultureInfo("es-MX");
                            string format = "dd/MM/yyyy hh:mm:ss tt";
                            try
                            {
                                retencion.FechaCancelacion = DateTime.ParseExact(fechaCancelacion, format, culture);
                            }
                            catch (Exception)
                            {
                                retencion.FechaCancelacion = DateTime.Now;
                            }
                            
                        }
                    } else
                    {
                        comprobante = _deserializador.selectTypeOfCFDI(rutaXML);
                        comprobante.PathFull = rutaXML;
                        // The CFDI branch still uses DateTime.Parse with the current culture and
                        // has no fallback, so a bad date ends in the outer catch.
                        if (!String.IsNullOrWhiteSpace(fechaCancelacion))
                        {
                            comprobante.FechaCancelacion = DateTime.Parse(fechaCancelacion);
                        }
                        comprobante.Motivo = motivo;
                        comprobante.UUIDRelacion = uuidSustuticion;
                    }

                    Parametros parametros = new Parametros
                    {
                        TipoStatus = ParseStatus.ParseStatusDbToEnum(status),
                        ComprobanteCFDI = comprobante,
                        URLPDF = rutaPath,
                        RetencionCFDI = retencion,
                        LogoModels = listLogos,
                        IsRetencion = isRetencion
                    };

                    VersionImpresaPDF.Impl.IImplPDF pdf = new VersionImpresaPDF.Impl.ImplPDF(parametros, configuracion);

                    // Both generators are awaited inside the task, so getUrlpdf runs only after
                    // generation completes.
                    if (isRetencion)
                    {
                        await pdf.generarRetencionAsync();
                    } else
                    {
                        await pdf.generarAsync();
                    }

                    url = pdf.getUrlpdf();

                    _doWorker.stopThread();
                }));

                // An exception thrown inside the task is rethrown here by the await and reaches
                // the catch below.
                await Task.WhenAll(tasks.ToArray());

                // Process.Start runs after the await on the caller's context, not inside the
                // background task.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                // stopThread is called even when the failure came before startThread; with the
                // default worker that only requests cancellation and waits 200 ms.
                _doWorker.stopThread();
                MessageBox.Show("Error en encontrar el archivo | Mensaje: " + ex.Message);
                LoggerService.LogError("Error en encontrar el archivo | Mensaje: " + ex.Message);
            }
        }
    }
}
