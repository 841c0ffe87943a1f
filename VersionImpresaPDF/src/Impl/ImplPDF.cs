/*
 * Builds a printable PDF for one invoice document (CFDI), for a SAT metadata listing, or for a
 * withholding document, and records where the file was saved. Each public entry point first
 * validates the parameters and configuration, then extracts or builds a model and decides version,
 * payroll version and PDF kind from the input. It then picks a logo, stores everything on the
 * shared Parametros object, asks TipoPDFRepository for an IPDF, builds the output path and runs
 * generar, save and Dispose in that order. The saved path is kept in _urlPdf for getUrlpdf.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Threading.Tasks;
using Common.Enum;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using VersionImpresaPDF;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.Factories;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.src.Adaptador;
using VersionImpresaPDF.src.Extractor;

namespace VersionImpresaPDF.Impl
{
    /// <summary>
    /// Each public entry point writes its model, version and PDF kind onto the injected Parametros,
    /// so the same instance is changed by every call.
    /// </summary>
    public class ImplPDF : IImplPDF
    {
        private readonly Configuracion _configuracion;
        private readonly Parametros _parametros;
        /// <summary>
        /// Empty until a generation finishes and reads getUrlPdf from the produced PDF; it then
        /// keeps the last value.
        /// </summary>
        private string _urlPdf = "";

        public ImplPDF(Parametros parametros, Configuracion configuracion)
        {
            this._configuracion = configuracion;
            this._parametros = parametros;
        }

        /// <summary>
        /// Synchronous entry point that serves both the CFDI route and the metadata route; the
        /// other two entry points are async and handle only CFDI and withholdings.
        /// </summary>
        public void generar()
        {
            string url = "";
            ITipoPDFRepository tipoPDFRepository = new TipoPDFRepository();
            IPDF PDF;
            ComprobanteModel comprobanteModel = null;

            if (this._parametros == null)
                throw new Exception("Los parametros para generar los PDF son requeridos.");
            if (null == this._configuracion)
                throw new Exception("Configuración no asignada");

            // The repository gets only _parametros, so the configuration is copied onto it before
            // any model or PDF is built.
            this._parametros.Configuracion = this._configuracion;

            //comprobante por standaard CFDI
            if (this._parametros.parametrosBusquedaSQL == null && this._parametros.MetadataModels == null)
            {
                CFDIExtractor cfdiExtractor = new CFDIExtractor();
                // This route runs only when neither a SQL search nor metadata was supplied, so
                // ComprobanteCFDI must be set.
                comprobanteModel = cfdiExtractor.extraerCFDIToComprobanteModel(this._parametros.ComprobanteCFDI);
            }
            //comprobante por metadata
            else
            {
                comprobanteModel = new ComprobanteModel();
                this._parametros.MetadataModels = this._parametros.MetadataModels;
                // Marking the source as the SAT listing (where the metadata comes from) here is
                // what the Resumen factory branches on later.
                this._parametros.TipoProcedencia = TipoProcedencia.LISTADO_SAT;

            }
                
            

            // Both routes leave comprobanteModel non-null, so in practice the branch is chosen by
            // whether a SQL search or MetadataModels was supplied.
            if (comprobanteModel != null && this._parametros.parametrosBusquedaSQL == null && this._parametros.MetadataModels == null)
            {
                // Status is set before configuracionPDF and before the model is stored on
                // _parametros, so the PDF sees it.
                comprobanteModel.Status = ParseStatus
                    .parseEnumToString(this._parametros.TipoStatus);
                this._parametros.TipoVersion = this.selectVersion();
                this._parametros.TipoVersionNomina = this.selectTipoVersionNomina();
                //selecciona el tipo de PDF dependiendo el tipo de comprobante de entrada
                this._parametros.TipoPDF = this.selectTipoPDF();

                // Adds the logo path to the model, using the per-RFC list when one was given.
                comprobanteModel = this.configuracionPDF(comprobanteModel, this._parametros.LogoModels);
                this._parametros.ComprobanteModel = comprobanteModel;

                // TipoPDF, the versions and ComprobanteModel are all stored on _parametros before
                // this call receives it.
                PDF = tipoPDFRepository.select(this._parametros);

                if (null == this._parametros.URLPDF)
                    throw new Exception("La url del PDF a donde se va a guardar es requerida");

                // The file name is the document UUID unless renaming is configured; the path is
                // passed on without an extension.
                url = this.generarURLFolio(this._parametros.URLPDF, this._parametros.ComprobanteModel.UUID);
            }
            else
            {
                // Without metadata there is nothing to summarise, whether a SQL search was given
                // or the CFDI extraction returned no model.
                if (this._parametros.MetadataModels == null)
                    throw new Exception("Datos del comprobante vacíos");
                //selecciona el tipo de PDF dependiendo el tipo de comprobante de entrada
                this._parametros.TipoPDF = this.selectTipoPDF();

                // No logo, version or ComprobanteModel is set here, and TipoPDF is always Resumen
                // because MetadataModels is non-null at this point.
                PDF = tipoPDFRepository.select(this._parametros);

                    // The metadata route has no UUID, so the name is the PDF kind followed by a
                    // 14-digit date-and-time stamp, such as Resumen_ plus the digits.
                    url = this.generarURLFolio(this._parametros.URLPDF,this._parametros.TipoPDF.ToString() + DateTime.Now.ToString("_yyyyMMddhhmmss"));
            }

            // The content must be generated before save, and getUrlPdf is read only after Dispose.
            PDF.generar();
            PDF.save(url);
            PDF.Dispose();
            this._urlPdf = PDF.getUrlPdf();
            // Sets the .NET Remoting lease manager poll interval, a process-wide static, to 5
            // seconds after each generation.
            LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(5.0);
        }

        /// <summary>
        /// Async variant of the CFDI route only; it has no SQL or metadata branch, so a null
        /// extraction result ends in an exception.
        /// </summary>
        public async Task generarAsync()
        {
            if (this._parametros == null)
                throw new Exception("Los parametros para generar los PDF son requeridos.");
            if (null == this._configuracion)
                throw new Exception("Configuración no asignada");

            this._parametros.Configuracion = this._configuracion;

            ComprobanteModel comprobanteModel = null;
            CFDIExtractor cfdiExtractor = new CFDIExtractor();
            // Extraction always runs here, so ComprobanteCFDI is required even when metadata is
            // present.
            comprobanteModel = cfdiExtractor.extraerCFDIToComprobanteModel(this._parametros.ComprobanteCFDI);

            if (comprobanteModel != null)
            {
                comprobanteModel.Status = ParseStatus
                    .parseEnumToString(this._parametros.TipoStatus);
                this._parametros.TipoVersion = this.selectVersion();
                this._parametros.TipoVersionNomina = this.selectTipoVersionNomina();
                //selecciona el tipo de PDF dependiendo el tipo de comprobante de entrada
                this._parametros.TipoPDF = this.selectTipoPDF();

                comprobanteModel = this.configuracionPDF(comprobanteModel, this._parametros.LogoModels);
                this._parametros.ComprobanteModel = comprobanteModel;

                ITipoPDFRepository tipoPDFRepository = new TipoPDFRepository();

                IPDF PDF = tipoPDFRepository.select(this._parametros);

                if (this._parametros.URLPDF == null)
                    throw new Exception("La url del PDF a donde se va a guardar es requerida");

                string URL_File = this.generarURLFolio(this._parametros.URLPDF, this._parametros.ComprobanteModel.UUID);

                // In automatic mode an existing file counts as done: nothing is generated and
                // _urlPdf keeps its previous value.
                if (this._parametros?.IsAutomatico == true)
                {
                    // The check adds ".pdf" to the same base path that saveAsync receives.
                    if (File.Exists(URL_File + ".pdf")) 
                    {
                        // No hagas nada
                    }
                    else 
                    {
                        PDF.generar();
                        await PDF.saveAsync(URL_File);
                        PDF.Dispose();
                        this._urlPdf = PDF.getUrlPdf();
                    }
                }
                else 
                {
                    PDF.generar();
                    await PDF.saveAsync(URL_File);
                    PDF.Dispose();
                    this._urlPdf = PDF.getUrlPdf();
                }

                LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(5.0);
            }
            else
                throw new Exception("Datos del comprobante vacíos");
        }
        /// <summary>
        /// Same flow as generarAsync, but for withholding documents: it uses RetencionCFDI, a
        /// withholding version and no payroll version.
        /// </summary>
        public async Task generarRetencionAsync()
        {
            if (this._parametros == null)
                throw new Exception("Los parametros para generar los PDF son requeridos.");
            if (null == this._configuracion)
                throw new Exception("Configuración no asignada");

            this._parametros.Configuracion = this._configuracion;

            RetencionModel retencionModel = null;
            RetencionExtractor retencionExtractor = new RetencionExtractor();
            // Selecting the PDF kind later reads RetencionCFDI directly, so it must stay set
            // alongside the extracted model.
            retencionModel = retencionExtractor.extraerCFDIRetencionModel(this._parametros.RetencionCFDI);

            if (retencionModel != null)
            {
                retencionModel.Estatus = ParseStatus
                    .parseEnumToString(this._parametros.TipoStatus);
                // Any version text other than "2.0" is treated as 1.0.
                this._parametros.TipoVersionRetencion = this.selectVersionRetencion();
                //selecciona el tipo de PDF dependiendo el tipo de comprobante de entrada
                this._parametros.TipoPDF = this.selectTipoPDF();

                retencionModel = this.configuracionRetencionPDF(retencionModel, this._parametros.LogoModels);
                this._parametros.RetencionModel = retencionModel;

                ITipoPDFRepository tipoPDFRepository = new TipoPDFRepository();

                IPDF PDF = tipoPDFRepository.select(this._parametros);

                if (this._parametros.URLPDF == null)
                    throw new Exception("La url del PDF a donde se va a guardar es requerida");

                // The name comes from the withholding UUID, with the same renaming rules as
                // invoices.
                string URL_File = this.generarURLFolio(this._parametros.URLPDF, this._parametros.RetencionModel.UUID);

                if (this._parametros?.IsAutomatico == true)
                {
                    if (File.Exists(URL_File + ".pdf"))
                    {
                        // No hagas nada
                    }
                    else
                    {
                        PDF.generar();
                        await PDF.saveAsync(URL_File);
                        PDF.Dispose();
                        this._urlPdf = PDF.getUrlPdf();
                    }
                }
                else
                {
                    PDF.generar();
                    await PDF.saveAsync(URL_File);
                    PDF.Dispose();
                    this._urlPdf = PDF.getUrlPdf();
                }

                LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(5.0);
            }
            else
                throw new Exception("Datos de la retención vacíos");
        }

        //Tarea de mapeo uso general

        private ComprobanteModel configuracionPDF(ComprobanteModel comprobanteModel, List<LogoModel> listLogos = null)
        {
            //elimina logo
            if (this._configuracion.PDF.IsLogo == "false")
            {
                // IsLogo is a string, so only the exact text "false" blanks the logo; any other
                // value, null included, leads to a real logo.
                comprobanteModel
                        .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logoBlanco.jpg");
            }
            else // Se pláncha con un logo a default
            {
                //Logo por default CS personalizado
                if (listLogos == null)
                {
                    // Without a logo list, the configured custom URL is used only when
                    // IsPDFPersonalizado is exactly "true"; with a list, that URL is never used.
                    if (this._configuracion.PDF.IsPDFPersonalizado == "true")
                        comprobanteModel
                            .URILogoPDF = this._configuracion.PDF.URL_Logo;
                    else
                        comprobanteModel
                            .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logo_csreporter.png");
                }
                // Es lista la cual decribe la descripcion de las imagenes por rfc
                else
                {
                    // Takes the first entry whose RFCEmpresa equals the issuer RFC under
                    // string.Equals, which is ordinal and case-sensitive; duplicate RFC entries
                    // after the first are ignored.
                    LogoModel logoModel = listLogos.Where(x => x.RFCEmpresa.Equals(comprobanteModel.Emisor.RFC)).FirstOrDefault();

                    // si el la lista tiene la referencia al rfc emisor
                    if (logoModel != null)
                    {
                        // A matching entry whose file is missing on disk falls back to the default
                        // logo. For example, with PathImg "C:\img" the result is
                        // "C:\img\logo_csreporter.png".
                        if (File.Exists(logoModel.PathFullAppData))
                        {
                            comprobanteModel
                                .URILogoPDF = logoModel.PathFullAppData;
                        }
                        else
                        {
                            comprobanteModel
                                .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logo_csreporter.png");
                        }
                    }
                    else
                    {
                        comprobanteModel
                            .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logo_csreporter.png");
                    }
                }
            }

            return comprobanteModel;
        }
        /// <summary>
        /// Applies the same logo rules as configuracionPDF, keyed on the withholding issuer's RFC.
        /// </summary>
        private RetencionModel configuracionRetencionPDF(RetencionModel retencionModel, List<LogoModel> listLogos = null)
        {
            //elimina logo
            if (this._configuracion.PDF.IsLogo == "false")
            {
                retencionModel
                        .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logoBlanco.jpg");
            }
            else // Se pláncha con un logo a default
            {
                //Logo por default CS personalizado
                if (listLogos == null)
                {
                    if (this._configuracion.PDF.IsPDFPersonalizado == "true")
                        retencionModel
                            .URILogoPDF = this._configuracion.PDF.URL_Logo;
                    else
                        retencionModel
                            .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logo_csreporter.png");
                }
                // Es lista la cual decribe la descripcion de las imagenes por rfc
                else
                {
                    LogoModel logoModel = listLogos.Where(x => x.RFCEmpresa.Equals(retencionModel.Emisor.RFC)).FirstOrDefault();

                    // si el la lista tiene la referencia al rfc emisor
                    if (logoModel != null)
                    {
                        if (File.Exists(logoModel.PathFullAppData))
                        {
                            retencionModel
                                .URILogoPDF = logoModel.PathFullAppData;
                        }
                        else
                        {
                            retencionModel
                                .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logo_csreporter.png");
                        }
                    }
                    else
                    {
                        retencionModel
                            .URILogoPDF = Path.Combine(this._configuracion.Storage.PathImg, "logo_csreporter.png");
                    }
                }
            }

            return retencionModel;
        }

        /// <summary>
        /// Returns the base path combined with a file name. For example, "C:\pdf" and uuid "ABC"
        /// give "C:\pdf\ABC".
        /// </summary>
        public string generarURLFolio(string urlPDF, string uuid)
        {
            string url = "";
            if (this._configuracion.ExportacionMasiva.IsRenombrarArchivo)
            {
                if (this._configuracion.ExportacionMasiva.IsRenombrarXML_PDF || this._configuracion.ExportacionMasiva.IsRenombrarPDF) 
                {
                    if (this._parametros.Renombramiento != null)
                    {
                        // The caller's Renombramiento replaces the UUID only when renaming is on
                        // and the XML_PDF or PDF rename flag is set.
                        url = Path.Combine(urlPDF, this._parametros.Renombramiento);
                    }
                }
                else 
                {
                    // If renaming is on but neither rename flag is set, the UUID is kept.
                    url = Path.Combine(urlPDF, uuid);
                }
            }
            else
            {
                url = Path.Combine(urlPDF, uuid);
            }
            return url;
        }

        // Seleccion de tipos
        private TipoPDF selectTipoPDF()
        {
            // This default is returned for an unknown CFDI version and for a 3.3 or 4.0 type
            // outside P, N, I, E and T.
            TipoPDF tipoPDF = default(TipoPDF);

            // Withholding complements are checked in a fixed order and the first one that is
            // present wins; with none present the result is the generic Retencion layout.
            if (this._parametros.IsRetencion)
            {
                if (this._parametros.RetencionCFDI.getDividendos() != null)
                {
                    tipoPDF = TipoPDF.Dividendos;
                }
                else if (this._parametros.RetencionCFDI.getIntereses() != null)
                {
                    tipoPDF = TipoPDF.Intereses;
                }
                else if (this._parametros.RetencionCFDI.getPremios() != null)
                {
                    tipoPDF = TipoPDF.Premios;
                }
                else if (this._parametros.RetencionCFDI.getArrendamientoEnFideicomiso() != null)
                {
                    tipoPDF = TipoPDF.ArrendamientoEnFideicomiso;
                }
                else if (this._parametros.RetencionCFDI.getEnajenaciondeAcciones() != null)
                {
                    tipoPDF = TipoPDF.Enajenacion;
                }
                else if (this._parametros.RetencionCFDI.getOperacionesConDerivados() != null)
                {
                    tipoPDF = TipoPDF.OperacionesConDerivados;
                }
                else if (this._parametros.RetencionCFDI.getServiciosPlataformasTecnologicas() != null)
                {
                    tipoPDF = TipoPDF.ServiciosPlataformasTecnologicas;
                }
                else if (this._parametros.RetencionCFDI.getInteresesHipotecarios() != null)
                {
                    tipoPDF = TipoPDF.Interes_Hipotecarios;
                }
                else
                {
                    tipoPDF = TipoPDF.Retencion;
                }
            }
            else
            {
                if (this._parametros.MetadataModels != null)
                {
                    // Metadata takes precedence over the CFDI version, which is why the metadata
                    // route gets Resumen.
                    tipoPDF = TipoPDF.Resumen;
                }
                else if (this.selectVersion() == TipoVersion.TRES_DOS)
                {
                    // For 3.2, payroll is found from the complement itself, either a 1.1 payroll
                    // or at least one 1.2 payroll entry, not from the document type.
                    if (this._parametros.ComprobanteCFDI.getNominaV11() != null 
                        || this._parametros.ComprobanteCFDI.getListaNominaV12().Count > 0)
                    {
                        tipoPDF = TipoPDF.Nomina;
                    }
                    else
                    {
                        tipoPDF = TipoPDF.Completo;
                    }
                }
                else if (this.selectVersion() == TipoVersion.TRES_TRES)
                {
                    // For 3.3 and 4.0 the layout follows the document type letter. P is compared
                    // after upper-casing, and I, E and T are also upper-cased.
                    if (this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "P")
                    {
                        tipoPDF = TipoPDF.Pagos;
                    }
                    else if (this._parametros.ComprobanteCFDI.getTipoComprobante() == "N")
                    {
                        tipoPDF = TipoPDF.Nomina;
                    }
                    else if (this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "I" || this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "E" || this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "T")
                    {
                        tipoPDF = TipoPDF.Completo;
                    }
                }
                else if (this.selectVersion() == TipoVersion.CUATRO_CERO)
                {
                    if (this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "P")
                    {
                        tipoPDF = TipoPDF.Pagos;
                    }
                    else if (this._parametros.ComprobanteCFDI.getTipoComprobante() == "N")
                    {
                        tipoPDF = TipoPDF.Nomina;
                    }
                    else if (this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "I" || this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "E" || this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "T")
                    {
                        tipoPDF = TipoPDF.Completo;
                    }

                }
            }

            return tipoPDF;
        }
        /// <summary>
        /// Versions other than "3.2", "3.3" and "4.0" map to AMBOS, which the Completo
        /// factory rejects with TipoVersionException.
        /// </summary>
        private TipoVersion selectVersion()
        {
            // No default branch, so any unmatched version text keeps AMBOS.
            TipoVersion version = TipoVersion.AMBOS;
            switch (this._parametros.ComprobanteCFDI.getVersion())
            {
                case "3.3":
                    version = TipoVersion.TRES_TRES;
                    break;
                case "4.0":
                    version = TipoVersion.CUATRO_CERO;
                    break;
                case "3.2":
                    version = TipoVersion.TRES_DOS;
                    break;
            }
            return version;
        }

        private TipoVersionRetencion selectVersionRetencion()
        {
            TipoVersionRetencion version = TipoVersionRetencion.UNO_CERO;
            // The explicit "1.0" case and the default both give UNO_CERO, so only "2.0" changes
            // the result.
            switch (this._parametros.RetencionCFDI.getVersion())
            {
                case "1.0":
                    version = TipoVersionRetencion.UNO_CERO;
                    break;
                case "2.0":
                    version = TipoVersionRetencion.DOS_CERO;
                    break;
                default:
                    version = TipoVersionRetencion.UNO_CERO;
                    break;
            }
            return version;
        }

        private TipoVersionNomina selectTipoVersionNomina()
        {
            // Version11 is chosen only when a 1.1 payroll is present and the upper-cased type is
            // "EGRESO"; every other case, the first branch included, gives Version12.
            TipoVersionNomina tipoNomina = TipoVersionNomina.Version12;
            if (this._parametros.ComprobanteCFDI.getListaNominaV12().Count > 0 && this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "NOMINA")
            {
                tipoNomina = TipoVersionNomina.Version12;
            }
            else if (this._parametros.ComprobanteCFDI.getNominaV11() != null && this._parametros.ComprobanteCFDI.getTipoComprobante().ToUpper() == "EGRESO")
            {
                tipoNomina = TipoVersionNomina.Version11;
            }
            return tipoNomina;
        }

        //Get y Set
        public string getUrlpdf()
        {
            // Holds the path recorded by the last generation that ran, or an empty string if none
            // did.
            return _urlPdf;
        }
    }
}
