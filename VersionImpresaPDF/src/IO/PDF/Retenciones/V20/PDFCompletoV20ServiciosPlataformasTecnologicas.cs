/*
 * Builds a printable report for a tax-withholding record that carries technology-platform service
 * data. The constructor picks the report object, choosing an RDLC template from the record status
 * when none is supplied. generar clears earlier data sources, adds the report parameters, then
 * adds up to five named data sets, and it must run before save or saveAsync. Several steps
 * overwrite codes on the shared record with display text (withheld-tax types, dividend type), so
 * the record stays changed after generar, and a second call runs the changed values through the
 * conversions again. Dispose releases the report object.
 */
using Common.src.Model;
using Common.src.Model.Retencion;
using Microsoft.Reporting.WinForms;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias.CadenaOriginalExtractor;
using System.Collections.Generic;
using System.IO;
using System;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Model.Configuraciones;

namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V20;

public class PDFCompletoV20ServiciosPlataformasTecnologicas : IPDF, IDisposable
{
    private readonly RetencionModel _retencion;
    private readonly Configuracion _configuracion;
    /// <summary>
    /// Report wrapper used by every later call: either the one given to the constructor or one
    /// built from a template path in selectPlantilla.
    /// </summary>
    private readonly ILocalReportPDF _localReportPDF;

    /// <summary>
    /// A supplied localReportPDF is used as it is and skips template selection; a null one makes
    /// selectPlantilla build a report from the record status.
    /// </summary>
    public PDFCompletoV20ServiciosPlataformasTecnologicas(RetencionModel retencion, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
    {
        _retencion = retencion;
        _configuracion = configuracion;
        // selectPlantilla reads _retencion and _configuracion, so both assignments must stay above
        // this call.
        _localReportPDF = selectPlantilla(localReportPDF);
    }

    public void generar()
    {
        _localReportPDF.isExternalImages(true);
        // Removes data sources left from an earlier call before new ones are added under the same
        // names.
        _localReportPDF.clearDataSource();

        // Parameters go first: if building them throws, the exception propagates and no data set
        // is added. Each data-set step catches and logs its own errors, so one failure does not
        // stop the others.
        addParametros();
        addDataSourceRetencion();
        addDataSourceImpuestosRetecion();
        addDataSourceDividendos();
        addDataSourceServiciosPlataformasTecnologicas();
        addDataSourceDetallesDelServicio();
    }

    /// <summary>
    /// Status is compared after ToLower, so matching ignores case. Only "cancelado" selects the
    /// Cancelado template; "vigente", any other value and a null status all get the Vigente one.
    /// Example: Estatus "CANCELADO" lowers to "cancelado" and picks the Cancelado path.
    /// </summary>
    private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
    {
        string pathRealReportPDF = "";

        if (localReportPDF == null)
        {
            if (_retencion.Estatus?.ToLower() == "vigente")
            {
                pathRealReportPDF = Path.Combine(_configuracion.Storage.PathPlantillas, @"Retenciones\2.0\Vigente\VersionImpresaRetencionServiciosPlataformasTecnologicasVigente.rdlc");
            }
            else if(_retencion.Estatus?.ToLower() == "cancelado")
            {
                pathRealReportPDF = Path.Combine(_configuracion.Storage.PathPlantillas, @"Retenciones\2.0\Cancelado\VersionImpresaRetencionServiciosPlataformasTecnologicasCancelado.rdlc");
            }
            else
            {
                pathRealReportPDF = Path.Combine(_configuracion.Storage.PathPlantillas, @"Retenciones\2.0\Vigente\VersionImpresaRetencionServiciosPlataformasTecnologicasVigente.rdlc");
            }

            // The path is the configured template root joined with a relative path under
            // Retenciones\2.0.
            localReportPDF = new LocalReportPDF(pathRealReportPDF);
        }

        return localReportPDF;
    }

    private void addParametros()
    {
        try
        {
            // The array size must match the slots filled, 0 through 40. A new parameter needs the
            // size raised; a larger array would leave null entries in what addParameters receives.
            ReportParameter[] parametros = new ReportParameter[41];
            parametros[0] = new("lugarExpedicion", NullUtil.selectStringNull(_retencion.LugarExpedicion));
            parametros[1] = new("nombreEmisor", NullUtil.selectStringNull(_retencion.RazonSocialEmisor));
            parametros[2] = new("rfcEmisor", NullUtil.selectStringNull(_retencion.RFC_Emisor));
            parametros[3] = new("regimenFiscalEmisor", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor?.RegimenFiscal)));
            parametros[4] = new("cadenaOriginal", NullUtil.selectStringNull(CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL)));
            parametros[5] = new("selloEmisor", NullUtil.selectStringNull(_retencion.Sello));
            parametros[6] = new("selloSAT", NullUtil.selectStringNull(_retencion?.TimbreFiscal?.SelloSAT));

            // fechaDescarga depends on status: a cancelled record shows its cancellation date, and
            // any other record shows the local time when generar runs.
            if (_retencion.Estatus?.ToLower() == "cancelado")
            {
                // An unset cancellation date prints through ToString as the year-one default in
                // one of these two culture formats. Either form is shown as empty text instead of
                // that default date.
                if (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m.")
                {
                    parametros[7] = new("fechaDescarga", NullUtil.selectStringNull(""));
                }
                else
                {
                    parametros[7] = new("fechaDescarga", NullUtil.selectStringNull(_retencion?.FechaCancelacion));
                }
            }
            else
            {
                // Formatted day first with a 24-hour clock, the same pattern used for the stamping
                // and issue dates below.
                parametros[7] = new("fechaDescarga", NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
            }

            // The total operation amount is spelled out in words, with the currency wording fixed
            // to MXN.
            parametros[8] = new("montoTotalTexto", NullUtil.selectStringNull(ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN"))));
            parametros[9] = new("version", _retencion.Version);
            parametros[10] = new("tipo", "Retención");
            parametros[11] = new("curp", NullUtil.selectStringNull(_retencion.Receptor?.CurpR));
            parametros[12] = new("folioFiscal", NullUtil.selectStringNull(_retencion.UUID));
            // The status is upper-cased for display, so "vigente" is shown as "VIGENTE".
            parametros[13] = new("validezSello", NullUtil.selectStringNull(_retencion.Estatus?.ToUpper()));
            parametros[14] = new("folio", NullUtil.selectStringNull(_retencion.Folio));
            parametros[15] = new("numeroCertificacion", NullUtil.selectStringNull(_retencion.NoCertificado));
            parametros[16] = new("cerSAT", NullUtil.selectStringNull(_retencion.TimbreFiscal?.NumeroCertificadoSAT));
            parametros[17] = new("fechaExpedicion", NullUtil.selectStringNull(_retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")));
            parametros[18] = new("fechaEmision", NullUtil.selectStringNull(_retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss")));
            parametros[19] = new("rfcReceptor", NullUtil.selectStringNull(_retencion.RFC_Receptor));
            parametros[20] = new("nombreReceptor", NullUtil.selectStringNull(_retencion.RazonSocialReceptor));
            parametros[21] = new("nacionalidad", NullUtil.selectStringNull(_retencion.Receptor?.NacionalidadR));
            parametros[22] = new("mesInicial", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesIni)));
            parametros[23] = new("mesFinal", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesFin)));
            parametros[24] = new("ejercicio", NullUtil.selectStringNull(_retencion.Periodo?.Ejercicio));
            parametros[25] = new("domicilioFiscalReceptor", NullUtil.selectStringNull(_retencion.Receptor?.DomicilioFiscalReceptor));
            parametros[26] = new("imagen", NullUtil.selectStringNull(_retencion.URILogoPDF));
            // Holds the string that addQr builds from the record's identifying fields.
            parametros[27] = new("imagenQR", NullUtil.selectStringNull(addQr()));
            parametros[28] = new("cveRetenc", CFDIUtil.convertClavePagoRetencionUtil(_retencion?.CveRetenc));
            parametros[29] = new("descRetenc", (_retencion?.DescRetenc));
            // Totals go in as their ToString text, not through selectStringNull.
            parametros[30] = new("montoTotOperacion", _retencion.TotalesRetencion.MontoTotOperacion.ToString());
            parametros[31] = new("montoTotGrav", _retencion?.TotalesRetencion.MontoTotGrav.ToString());
            parametros[32] = new("montoTotExent", _retencion?.TotalesRetencion.MontoTotExent.ToString());
            parametros[33] = new("montoTotRet", _retencion?.TotalesRetencion.MontoTotRet.ToString());
            parametros[34] = new("utilidadBimestral", _retencion?.TotalesRetencion.UtilidadBimestral.ToString());
            parametros[35] = new("isrCorrespondiente", _retencion?.TotalesRetencion.ISRCorrespondiente.ToString());
            // These four single-value tax fields get fixed values. The per-tax rows reach the
            // report through the DSetImpuestoRetencion data set instead.
            parametros[36] = new("baseRet", "0");
            parametros[37] = new("tipoPagoRet", "");
            parametros[38] = new("montoRet", "0");
            parametros[39] = new("impuestoRet", "");
            parametros[40] = new("uuid", _retencion?.UUID);

            
            _localReportPDF.addParameters(parametros);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Gathers the emitter and receiver RFCs, seal, UUID, total, version, receiver nationality and
    /// tax registration number, and returns the string QRUtil.QRCadena produces from them without
    /// changing it.
    /// </summary>
    private string addQr()
    {
        var qrImage = "";

        ParametrosQr parametrosQr = new()
        {
            RFCEmisor = _retencion?.RFC_Emisor,
            RFCReceptor = _retencion?.RFC_Receptor,
            Sello = _retencion.Sello,
            UUID = _retencion.UUID,
            Total = _retencion.Total,
            Version = _retencion.Version,
            Nacionalidad = _retencion?.Receptor?.NacionalidadR,
            NumeroRegistroTributario = _retencion?.Receptor?.NumeroRegistroTributario
        };

        qrImage = QRUtil.QRCadena(parametrosQr);

        return qrImage;
    }

    /// <summary>
    /// The whole record becomes a one-row data set named DSetRetencion, so the template can bind
    /// record fields as a table. A failure is logged and generation goes on without this data set.
    /// </summary>
    private void addDataSourceRetencion()
    {
        List<RetencionModel> listRetencion = new List<RetencionModel>();
        try
        {
            listRetencion.Add(_retencion);
            ReportDataSource infoRetenciones = new ReportDataSource("DSetRetencion", listRetencion);
            _localReportPDF.addDataSource(infoRetenciones);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error guardar DataSource Retencion |  Error: " + e.Message);
        }
    }

    private void addDataSourceServiciosPlataformasTecnologicas()
    {
        try
        {
            List<ServiciosPlataformasTecnologicaModel> listServiciosPlataformTecnologi = new();

            // Without a platform-services block the data set is still registered, but empty, so
            // the template's binding has a source.
            if (_retencion.ServiciosPlataformasTecnologicas != null)
            {
                listServiciosPlataformTecnologi.Add(_retencion.ServiciosPlataformasTecnologicas);
            }
            
            ReportDataSource detallesDelServicio = new ReportDataSource("DSetServiciosPlataformasTecnologicas", listServiciosPlataformTecnologi);
            _localReportPDF.addDataSource(detallesDelServicio);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error guardar la información global en el DSetServiciosPlataformasTecnologicas |  Error: " + e.Message);
        }
    }

    /// <summary>
    /// Each withheld tax's payment type and tax code is replaced in place on the record's own items
    /// with display text, then listed. A null tax list gives an empty data set.
    /// </summary>
    private void addDataSourceImpuestosRetecion()
    {
        try
        {
            List<TotalesRetencionImpuestoRetenidoModel> listImpRet = new();

            if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
            {
                foreach (TotalesRetencionImpuestoRetenidoModel imp in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                {
                    imp.TipoPagoRet = CFDIUtil.convertTipoPagoRetencionUtil(imp.TipoPagoRet);
                    imp.ImpuestoRet = CFDIUtil.convertTipoImpuestoRetencionUtil(imp.ImpuestoRet);
                    listImpRet.Add(imp);
                }
            }

            ReportDataSource infoImpRetencion = new ReportDataSource("DSetImpuestoRetencion", listImpRet);
            _localReportPDF.addDataSource(infoImpRetencion);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + e.Message);
        }
    }

    private void addDataSourceDetallesDelServicio()
    {
        try
        {
            List<DetalleDelServicioModel> listDetallesDelServicios = new();

            if (_retencion.ServiciosPlataformasTecnologicas?.ListaDetallesDelServicios != null)
            {
                // The record's own detail list is bound directly, not copied; if it is missing,
                // the empty list above is used.
                listDetallesDelServicios = _retencion.ServiciosPlataformasTecnologicas.ListaDetallesDelServicios;
            }


            ReportDataSource detallesDelServicio = new ReportDataSource("DSetDetallesDelServicio", listDetallesDelServicios);
            _localReportPDF.addDataSource(detallesDelServicio);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error guardar la información global en el DSetDetallesDelServicio |  Error: " + e.Message);
        }
    }

    private void addDataSourceDividendos()
    {
        try
        {
            List<DividendoModel> listDivid = new();

            if(_retencion.Dividendos != null)
            {
                // The dividend type is turned into text through ToString, converted, and written
                // back over the original field, so the record keeps the display value.
                string cveTipDivOUtil = CFDIUtil.convertClaveTipoDividendoUtilidadDistribUtil(_retencion?.Dividendos.CveTipDivOUtil.ToString());
                _retencion.Dividendos.CveTipDivOUtil = cveTipDivOUtil;
                listDivid.Add(_retencion.Dividendos);
            }

            ReportDataSource infoDividendos = new ReportDataSource("DSetDividendos", listDivid);
            _localReportPDF.addDataSource(infoDividendos);
        }
        catch (Exception e)
        {
            LoggerService.LogError("Error guardar la información global en el DSetDividendos |  Error: " + e.Message);
        }
    }

    /// <summary>
    /// Run generar first so the report has its parameters and data. Only a null path is rejected
    /// here; an empty path is passed on to the report's save.
    /// </summary>
    public void save(string path)
    {
        if (path == null)
            throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

        _localReportPDF.save(path);
    }

    /// <summary>
    /// Async form of save, with the same null check before it awaits the report's saveAsync.
    /// </summary>
    public async Task saveAsync(string path)
    {
        if (path == null)
            throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

        await _localReportPDF.saveAsync(path);
    }
    /// <summary>
    /// Disposes the report object even when the caller supplied it, so that object can't be reused
    /// afterwards.
    /// </summary>
    public void Dispose()
    {
        _localReportPDF.Dispose();
    }

    public string getUrlPdf()
    {
        return _localReportPDF.getURLpdf();
    }
}
