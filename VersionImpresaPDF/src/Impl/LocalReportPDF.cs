/*
 * Wraps a ReportViewer LocalReport to fill a report template and write it out as a PDF file.
 * Callers add data sources and parameters, with addParameters also loading the template path given
 * to the constructor, then call one of the save methods, which render, replace any existing file
 * of that name and record the written path for getURLpdf. Save and render failures are logged
 * rather than thrown, so callers learn of a failure only through the log or an unchanged getURLpdf
 * value. Dispose releases the report, after which the instance is unusable.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VersionImpresaPDF.src.Helpers;
using Loggin = Common.Loggin.LoggerService;

namespace VersionImpresaPDF.src.Impl
{
    public class LocalReportPDF : IDisposable, ILocalReportPDF
    {
        /// <summary>
        /// Owned report; Dispose sets it to null, after which any other member throws
        /// NullReferenceException.
        /// </summary>
        LocalReport _localReport = null;
        /// <summary>
        /// Template path from the constructor, loaded by addPathPlantilla() and named in render
        /// error logs.
        /// </summary>
        private readonly string _path;
        private string _pathPDF;
        /// <summary>
        /// Only stores the path; the template is not loaded until addPathPlantilla or addParameters
        /// runs, and a null path throws ArgumentNullException.
        /// </summary>
        public LocalReportPDF(string path)
        {
            _localReport = new LocalReport();
            _path = path ?? throw new ArgumentNullException("La ruta de la plantilla es requerido");
        }

        /// <summary>
        /// Removes all data sources, so the next render uses only those added afterwards.
        /// </summary>
        public void clearDataSource()
        {
            _localReport.DataSources.Clear();
        }

        /// <summary>
        /// Must be true for the report to show images referenced by external path or URL when
        /// rendered.
        /// </summary>
        public void isExternalImages(bool isImagen)
        {
            this._localReport.EnableExternalImages = isImagen;
        }
        public void addDataSource(ReportDataSource dataSource)
        {
            _localReport.DataSources.Add(dataSource);
        }
        public void addPathPlantilla()
        {
            this.addPathPlantilla(this._path);
        }
        public void addPathPlantilla(string path)
        {
            this._localReport.ReportPath = path;

        }
        /// <summary>
        /// Sets ReportPath before reading GetParameters, since parameter definitions come from the
        /// loaded template. Each element gets its own SetParameters call, so parameters applied
        /// before a failing one stay set, and the exception reaches the caller, unlike save errors.
        /// </summary>
        public void addParameters(ReportParameter[] param)
        {
            this.addPathPlantilla();
            List<ReportParameterInfo> listParameters = _localReport.GetParameters().ToList();
            try
            {

                for (int i = 0; i < param.Length; i++)
                {

                    this._localReport.SetParameters(param[i]);

                }
            }
            catch (Exception)
            {
                throw;
            }




        }

        /// <summary>
        /// Writes to path with ".pdf" appended, e.g. "C:\out\factura" becomes "C:\out\factura.pdf";
        /// the folder must already exist, otherwise the error is logged and nothing is recorded.
        /// </summary>
        public void save(string path)
        {
            FileStream impresa = null;
            string pathFull = "";
            try
            {

                // A null path is logged by the general catch rather than reaching the caller.
                if (path == null)
                {
                    throw new Exception("El path o el nombre del PDF son requeridos.");
                }
                pathFull = path + ".pdf";
                if (File.Exists(pathFull))
                {
                    // A failed render after this point leaves no older PDF at this path.
                    File.Delete(pathFull);
                    if (pathFull == this._pathPDF) this._pathPDF = null;
                }

                // render returns null on failure, so the Write below throws and the general catch
                // logs it with _pathPDF unchanged.
                var pdf = this.render();
                impresa = new FileStream(pathFull, FileMode.Create);
                impresa.Write(pdf, 0, pdf.Length);
                impresa.Dispose();

                pdf = null;
                // Set only after a full write, so it keeps the previous successful path when this
                // call fails, unless that file was deleted above.
                this._pathPDF = pathFull;
            }
            catch (UnauthorizedAccessException e)
            {
                Loggin.LogError($"Error en copiar el archivo en {pathFull} no  tiene permisos(IO) para crear el PDF. | Error: { e.Message}");
            }
            catch (Exception e)
            {
                Loggin.LogError($"Error en generar el PDF en la ruta: {pathFull } | Error: {e.Message}");
            }
            finally
            {
                // Releases the stream when Write throws before the explicit Dispose; calling
                // Dispose or Close again on a disposed FileStream does nothing.
                impresa?.Dispose();
                impresa?.Close();
            }

        }

        /// <summary>
        /// Same steps as save(path), but the file write is awaited; render still runs synchronously
        /// on the calling thread before the first await.
        /// </summary>
        public async Task saveAsync(string path)
        {
            FileStream impresa = null;
            string pathFull = "";
            try
            {

                if (path == null)
                {
                    throw new Exception("El path o el nombre del PDF son requeridos.");
                }
                pathFull = path + ".pdf";
                if (File.Exists(pathFull))
                {
                    File.Delete(pathFull);
                    if (pathFull == this._pathPDF) this._pathPDF = null;
                }

                var pdf = this.render();
                impresa = new FileStream(pathFull, FileMode.Create);
                await impresa.WriteAsync(pdf, 0, pdf.Length);
                impresa.Dispose();

                pdf = null;
                this._pathPDF = pathFull;
            }
            catch (UnauthorizedAccessException e)
            {
                Loggin.LogError($"Error en copiar el archivo en {pathFull} no  tiene permisos(IO) para crear el PDF. | Error: { e.Message}");
            }
            catch (Exception e)
            {
                Loggin.LogError($"Error en generar el PDF en la ruta: {pathFull } | Error: {e.Message}");
            }
            finally
            {
                impresa?.Dispose();
                impresa?.Close();
            }

        }



        /// <summary>
        /// Combines path and nombre through PathUtil, which creates the folder if needed, then
        /// appends ".pdf"; e.g. path "out" and nombre "A1" write "out\A1.pdf" on Windows.
        /// </summary>
        public void save(string path, string nombre)
        {

            FileStream impresa = null;
            string pathFull = "";
            try
            {

                // Either argument being null is logged by the general catch, not thrown.
                if (path == null || nombre == null)
                {
                    throw new Exception("El path o el nombre del PDF son requeridos.");
                }
                path = PathUtil.convertPathFull(path, nombre);
                pathFull = path + ".pdf";
                if (File.Exists(pathFull))
                {
                    File.Delete(pathFull);
                    if (pathFull == this._pathPDF) this._pathPDF = null;
                }

                var pdf = this.render();
                impresa = new FileStream(pathFull, FileMode.Create);
                impresa.Write(pdf, 0, pdf.Length);
                impresa.Dispose();
                this._pathPDF = pathFull;
            }
            catch (UnauthorizedAccessException e)
            {
                Loggin.LogError($"Error en copiar el archivo en {pathFull} no  tiene permisos(IO) para crear el PDF. | Error: { e.Message}");
            }
            catch (Exception e)
            {
                Loggin.LogError($"Error en generar el PDF en la ruta: {pathFull } | Error: {e.Message}");
            }
            finally
            {
                impresa?.Dispose();
                impresa?.Close();
            }


        }

        /// <summary>
        /// Async form of save(path, nombre); folder creation and render run synchronously, and only
        /// the write is awaited.
        /// </summary>
        public async Task saveAsync(string path, string nombre)
        {

            FileStream impresa = null;
            string pathFull = "";
            try
            {

                if (path == null || nombre == null)
                {
                    throw new Exception("El path o el nombre del PDF son requeridos.");
                }
                path = PathUtil.convertPathFull(path, nombre);
                pathFull = path + ".pdf";
                if (File.Exists(pathFull))
                {
                    File.Delete(pathFull);
                    if (pathFull == this._pathPDF) this._pathPDF = null;
                }

                var pdf = this.render();
                impresa = new FileStream(pathFull, FileMode.Create);
                await impresa.WriteAsync(pdf, 0, pdf.Length);
                impresa.Dispose();
                this._pathPDF = pathFull;
            }
            catch (UnauthorizedAccessException e)
            {
                Loggin.LogError($"Error en copiar el archivo en {pathFull} no  tiene permisos(IO) para crear el PDF. | Error: { e.Message}");
            }
            catch (Exception e)
            {
                Loggin.LogError($"Error en generar el PDF en la ruta: {pathFull } | Error: {e.Message}");
            }
            finally
            {
                impresa?.Dispose();
                impresa?.Close();
            }


        }
        /// <summary>
        /// Renders the loaded report as PDF bytes. Returns null on any rendering error, since every
        /// exception is logged and swallowed here; the out values are discarded.
        /// </summary>
        public byte[] render(Warning[] warnings = null,
           string[] streamids = null,
           string mimeType = null,
           string encoding = null,
           string filenameExtension = null)
        {

            byte[] pdf = null;

            try
            {


                // "PDF" selects the PDF renderer, and a null deviceInfo keeps the renderer's
                // default settings.
                pdf = this._localReport.Render("PDF", null, out mimeType, out encoding, out filenameExtension, out streamids, out warnings);

            }
            catch (LocalProcessingException e)
            {
                // GetBaseException logs the innermost exception's message instead of the
                // wrapper's.
                Loggin.LogError($"Error en renderizar el reporte {_path} | Error: {e.GetBaseException().Message}");
            }
            catch (Exception e)
            {
                Loggin.LogError($"Error en renderizar el reporte {_path} | Error: {e.Message}");
            }
            return pdf;
        }

        /// <summary>
        /// Releases the sandbox AppDomain and the report; call it once, since a second call hits
        /// the nulled _localReport and throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            this._localReport.ReleaseSandboxAppDomain();
            this._localReport.DataSources.Clear();
            this._localReport.Dispose();
            this._localReport = null;
        }

        /// <summary>
        /// Full path of the last PDF written successfully, or null if none was or a later save to
        /// that path deleted it.
        /// </summary>
        public string getURLpdf()
        {
            return this._pathPDF;
        }
    }
}
