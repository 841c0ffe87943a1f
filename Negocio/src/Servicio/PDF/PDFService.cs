/*
 * Turns one CFDI or withholding XML on disk into a PDF written to a target folder. The constructor
 * only stores the paths, status, cancellation data and flags. generar or generarAsync then checks
 * that the XML and the folder exist, deserializes the XML through the factory, packs the result
 * into Parametros and hands it to a fresh ImplPDF. The withholding flag picks the path: null or
 * false means a regular comprobante, and true means a withholding. getURL reads back from
 * whichever ImplPDF the last generation built, so it belongs after a generar call.
 */
using CFDI.src;
using CFDI.src.Complementos.IO;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VersionImpresaPDF.Impl;
using VersionImpresaPDF.Model;
using VersionImpresaPDF.src.Extractor;

namespace Negocio.src.Servicio.PDF
{
    public class PDFService : IPDFService
    {
        /// <summary>
        /// Parses the XML into a Comprobante or a Retencion; when the constructor gets no factory,
        /// DeserializaCFDIFactory is used.
        /// </summary>
        private IDeserializaCFDIFactory _deserializador;
        private string _urlXML;
        private string _status;
        /// <summary>
        /// Every generation replaces this with a new ImplPDF. A pdf passed to the constructor is
        /// therefore only what getURL reads when no generation has run.
        /// </summary>
        private IImplPDF _pdf;
        private string _rutaPath;
        private string _motivo;
        private string _fechaCancelacion;
        private string _uuidSustitucion;
        private Configuracion _configuracion;
        private readonly IEnumerable<LogoModel> listLogos;
        /// <summary>
        /// Nullable, and null is handled the same as false: the file is treated as a regular
        /// comprobante, not a withholding.
        /// </summary>
        private bool? _isRetencion = false;
        private bool? _isAutomatico = false;
        private string _renombramiento;

        #region PDF Solo
        /// <summary>
        /// Nothing is validated here. A missing file, a missing folder or an unreadable
        /// cancellation date only surfaces when generar or generarAsync runs.
        /// </summary>
        public PDFService(string urlXML, string rutaPath, Configuracion configuracion, IEnumerable<LogoModel> listLogos, string status = null, bool? isAutomatico = default, IDeserializaCFDIFactory deserializaCFDIFactory = null, IImplPDF pdf = null, string fechaCancelacion = null, string motivo = null, string uuidSustuticion = null, bool? isRetencion = default, string renombramiento = null)
        {
            _urlXML = urlXML;
            _status = status;
            _isAutomatico = isAutomatico;
            _isRetencion = isRetencion;
            _configuracion = configuracion;
            this.listLogos = listLogos;
            _deserializador = deserializaCFDIFactory ?? new DeserializaCFDIFactory();
            _pdf = pdf;
            _rutaPath = rutaPath;
            _motivo = motivo;
            _fechaCancelacion = fechaCancelacion;
            _uuidSustitucion = uuidSustuticion;
            _renombramiento = renombramiento;
        }

        /// <summary>
        /// Synchronous variant. In withholding mode the file is parsed only as a withholding.
        /// </summary>
        public void generar()
        {
            try
            {

                // Both checks run before any parsing, so a missing input or output location fails
                // fast with a plain Exception.
                if (!File.Exists(_urlXML))
                {
                    throw new Exception("El XML no existe");
                }
                if (!Directory.Exists(_rutaPath))
                {
                    throw new Exception("El directorio donde se guardar el PDF no existe");
                }

                Comprobante comprobanteCFDI = null;
                // Withholdings skip this block, which leaves comprobanteCFDI null in parametros.
                if (_isRetencion != true)
                {
                    comprobanteCFDI = _deserializador.selectTypeOfCFDI(_urlXML);
                    comprobanteCFDI.PathFull = _urlXML;
                    comprobanteCFDI.Motivo = _motivo;
                    // DateTime.Parse uses the current culture and throws FormatException on text
                    // it can't read; empty or whitespace text leaves FechaCancelacion unset.
                    if (!string.IsNullOrWhiteSpace(_fechaCancelacion))
                    {
                        comprobanteCFDI.FechaCancelacion = DateTime.Parse(_fechaCancelacion);
                    }
                    comprobanteCFDI.UUIDRelacion = _uuidSustitucion;
                }

                // Unlike generarAsync, this set carries no IsAutomatico or Renombramiento.
                Parametros parametros = new Parametros
                {
                    TipoStatus = Common.Enum.ParseStatus.ParseStatusDbToEnum(_status),
                    ComprobanteCFDI = comprobanteCFDI,
                    URLPDF = _rutaPath,
                    LogoModels = listLogos?.ToList()
                };

                // Built on both paths; in withholding mode this instance is replaced below by one
                // built from parametrosRetencion.
                _pdf = new ImplPDF(parametros, _configuracion);
                if (_isRetencion == false || _isRetencion == null)
                {
                    _pdf.generar();
                }
                else
                {
                    API.CFDI.src.Retenciones.Retencion retencion = null;
                    retencion = _deserializador.selectTypeOfRetencion(_urlXML);
                    retencion.PathFull = _rutaPath;

                    RetencionExtractor extractorRetencion = new RetencionExtractor();

                    retencion.PathFull = _urlXML; //Esta línea es vital para copiar los documentos relacionados al PDF
                    // Withholding data travels in RetencionCFDI, with ComprobanteCFDI left null
                    // and IsRetencion set so ImplPDF takes its withholding route.
                    Parametros parametrosRetencion = new Parametros
                    {
                        TipoStatus = Common.Enum.ParseStatus.ParseStatusDbToEnum(_status),
                        ComprobanteCFDI = null,
                        URLPDF = _rutaPath,
                        LogoModels = listLogos?.ToList(),
                        IsAutomatico = _isAutomatico,
                        RetencionCFDI = retencion,
                        IsRetencion = true
                        
                    };

                    _pdf = new ImplPDF(parametrosRetencion, _configuracion);
                    // Runs off the caller's context and waits until the withholding PDF is
                    // written; errors reach this catch.
                    Task.Run(() => _pdf.generarRetencionAsync()).GetAwaiter().GetResult();
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same checks and routing as generar, but ImplPDF is awaited directly and both paths also
        /// pass IsAutomatico and Renombramiento. Cancellation data (motivo, date, substitution
        /// UUID) is applied only to regular comprobantes.
        /// </summary>
        public async Task generarAsync()
        {
            try
            {

                if (!File.Exists(_urlXML))
                {
                    throw new Exception("El XML no existe");
                }
                if (!Directory.Exists(_rutaPath))
                {
                    throw new Exception("El directorio donde se guardar el PDF no existe");
                }

                if (_isRetencion == false || _isRetencion == null)
                {
                    Comprobante comprobanteCFDI = _deserializador.selectTypeOfCFDI(_urlXML);
                    comprobanteCFDI.PathFull = _urlXML;
                    comprobanteCFDI.Motivo = _motivo;
                    if (!string.IsNullOrWhiteSpace(_fechaCancelacion))
                    {
                        comprobanteCFDI.FechaCancelacion = DateTime.Parse(_fechaCancelacion);
                    }
                    comprobanteCFDI.UUIDRelacion = _uuidSustitucion;

                    Parametros parametros = new Parametros
                    {
                        TipoStatus = Common.Enum.ParseStatus.ParseStatusDbToEnum(_status),
                        ComprobanteCFDI = comprobanteCFDI,
                        URLPDF = _rutaPath,
                        LogoModels = listLogos?.ToList(),
                        IsAutomatico = _isAutomatico,
                        Renombramiento = _renombramiento
                    };

                    _pdf = new ImplPDF(parametros, _configuracion);
                    // Awaited, so an exception from ImplPDF propagates to the caller of
                    // generarAsync.
                    await _pdf.generarAsync();
                }
                else
                {
                    API.CFDI.src.Retenciones.Retencion retencion = _deserializador.selectTypeOfRetencion(_urlXML);
                    retencion.PathFull = _urlXML;
                    
                    RetencionExtractor extractorRetencion = new RetencionExtractor();
                    
                    retencion.PathFull = _urlXML; //Esta línea es vital para copiar los documentos relacionados al PDF
                    Parametros parametrosRetencion = new Parametros
                    {
                        TipoStatus = Common.Enum.ParseStatus.ParseStatusDbToEnum(_status),
                        ComprobanteCFDI = null,
                        URLPDF = _rutaPath,
                        LogoModels = listLogos?.ToList(),
                        IsAutomatico = _isAutomatico,
                        RetencionCFDI = retencion,
                        IsRetencion = true,
                        Renombramiento = _renombramiento

                    };
                    
                    _pdf = new ImplPDF(parametrosRetencion, _configuracion);
                    await _pdf.generarRetencionAsync();
                }

            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Needs a prior generar or generarAsync, or a pdf given to the constructor; with neither,
        /// _pdf is null and this call throws NullReferenceException.
        /// </summary>
        public string getURL()
        {
            return _pdf.getUrlpdf();
        }

        #endregion


    }
}
