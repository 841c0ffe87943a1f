/*
 * Builds a summary report of query metadata from one fixed RDLC template under the application's
 * local Plantillas folder, using an injected ILocalReportPDF or one created from that template.
 * generar clears the data sources, sets the date and logo parameters and registers the metadata
 * list as DSetMetadataModel. save, saveAsync, getUrlPdf and Dispose delegate to the same report
 * object.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Metadata;
using Common.src.Utilerias;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.IO.PDF.Resumen
{
    public class PDFResumen : IPDF
    {
        /// <summary>
        /// Resolved once, when the type is first used, so every instance shares the same template
        /// location.
        /// </summary>
        private static string PathAppLocalPlantillas = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.Plantillas);
        private static string PATH_PLANTILLA = Path.Combine(PathAppLocalPlantillas, "ResumenConsultas\\VersionImpresaResumenConsulta.rdlc");
        private ComprobanteModel _comprobante;
        private readonly ILocalReportPDF _localReportPDF;
        private Configuracion _configuracion;
        private readonly List<MetadatosModel> _metadataModels;

        public PDFResumen(Configuracion configuracion, List<MetadatosModel> metadataModels, ILocalReportPDF localReportPDF = null)
        {
            _configuracion = configuracion;
            _metadataModels = metadataModels;
            // An injected report is used as is and PATH_PLANTILLA is ignored for it.
            this._localReportPDF = localReportPDF != null ? localReportPDF : new LocalReportPDF(PATH_PLANTILLA);
        }

        public void generar()
        {
            this._localReportPDF.isExternalImages(true);
            this._localReportPDF.clearDataSource();
            addParametros();
            addDataSourceMetadata();
        }
        /// <summary>
        /// The date is DateTime.Now in the current culture's default format; the blank-variant logo
        /// is chosen only when IsLogo is exactly the string "false", so "False" or null selects
        /// URL_Logo.
        /// </summary>
        private void addParametros()
        {
            try
            {
                ReportParameter[] par = {
                    new ReportParameter("fecha", DateTime.Now.ToString()),
                    new ReportParameter("image", _configuracion.PDF.IsLogo == "false" ? _configuracion.PDF.URL_LogoBlanco : _configuracion.PDF.URL_Logo)
                };
                this._localReportPDF.addParameters(par);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void save(String path)
        {
            if (path == null) throw new System.ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            this._localReportPDF.save(path);
        }

        /// <summary>
        /// Disposes the report object even when it was injected by the caller.
        /// </summary>
        public void Dispose()
        {
            this._localReportPDF.Dispose();
        }

        public string getUrlPdf()
        {
            return this._localReportPDF.getURLpdf();
        }

        public async Task saveAsync(string path)
        {
            if (path == null) throw new System.ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            await this._localReportPDF.saveAsync(path);
        }
        private void addDataSourceMetadata()
        {
            try
            {
                // A null list registers no DSetMetadataModel source at all, unlike an empty list,
                // which registers zero rows.
                if (_metadataModels != null)
                {
                    this._localReportPDF.addDataSource(new ReportDataSource("DSetMetadataModel", _metadataModels));
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los cfdiRelacionados en el DSetCFDIRelacionado |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
