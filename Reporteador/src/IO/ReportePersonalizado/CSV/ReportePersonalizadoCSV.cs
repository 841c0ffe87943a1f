/*
 * Writes a CSV report of CFDI vouchers as soon as create is called, so the file exists at PathFull
 * before save is reached. create copies the builder's path, vouchers and column lists into fields
 * and then calls createBody. createBody opens the file, writes one header record from
 * getListaEncabezado and then one record per voucher. Most columns come from a flat model mapped
 * from each voucher, while dates, use and the related and concept lists are read from the voucher
 * itself. save only logs, and Dispose has nothing to release because the file is closed before
 * create returns.
 */
using CsvHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Norvinix;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using CsvHelper.Configuration;
using Negocio.src.Mappers.CFDIApi;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;


namespace Reporteador.src.IO.ReportePersonalizado.CSV
{
    public class ReportePersonalizadoCSV : IReportePersonalizado
    {
       
        private int fila = 2;
        public List<string> ListaColumnasTodasSeleccionadas = new List<string>();
        public List<string> ListaColumnasTodasSeleccionadasFinal = new List<string>();
        public List<string> ListaColumnasComprobanteSeleccionadas = new List<string>();
        private Dictionary<int, string> DictListaColulumnas = new Dictionary<int, string>();
        private List<ParametrosReporteCompleto> _body;
        public ParametrosReporteBuilder _bodyReporte;

        private string _pathFull;
        private TipoReportePersonalizado _TipoReportePersonalizado;
        public List<string> _headers { get; }
        /// <summary>
        /// Must be the first call: it stores the builder's values and writes the whole file right
        /// away, replacing any file at PathFull. Any error while writing reaches the caller. It
        /// returns this, so save can be chained onto it.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            _bodyReporte = body;
            _pathFull = body.PathFull;
            _body = body.ParametrosReporteCompleto;
            _TipoReportePersonalizado = body.TipoReporteEspecializado;
            ListaColumnasTodasSeleccionadas = body.ListaColumnasTodasSeleccionadas;
            ListaColumnasComprobanteSeleccionadas = body.ListaColumnasComprobanteSeleccionadas;
            // Final gets the same list instance as ListaColumnasTodasSeleccionadas, not a copy, so
            // a change made through one field is seen through the other.
            ListaColumnasTodasSeleccionadasFinal = body.ListaColumnasTodasSeleccionadas;
             createBody();
            return this;
        }

        /// <summary>
        /// Writes the header names into the current record without calling NextRecord, so a caller
        /// would have to end the record itself.
        /// </summary>
        private void createHeader(CsvWriter csvWriter)
        {
            csvWriter.WriteField("N°");
            csvWriter.WriteField("Versión");
            csvWriter.WriteField("Tipo");
            csvWriter.WriteField("UUID");
            csvWriter.WriteField("Serie");
            csvWriter.WriteField("Folio");
            csvWriter.WriteField("Tipo_Descarga");
            csvWriter.WriteField("RFC_Emisor");
            csvWriter.WriteField("Nombre_Emisor");
            csvWriter.WriteField("Regimen_Emisor");
            csvWriter.WriteField("RFC_Receptor");
            csvWriter.WriteField("Nombre_Receptor");
            csvWriter.WriteField("Regimen_Receptor");
            csvWriter.WriteField("CP");
            csvWriter.WriteField("Metodo_Pago");
            csvWriter.WriteField("Forma_Pago");
            csvWriter.WriteField("Uso");
            csvWriter.WriteField("Moneda");
            csvWriter.WriteField("Tipo_de_Cambio");
            csvWriter.WriteField("CFDIS_Relacionados");
            csvWriter.WriteField("Exportacion");
            csvWriter.WriteField("Conceptos");
            csvWriter.WriteField("SubTotal");
            csvWriter.WriteField("Impuestos_Transladados");
            csvWriter.WriteField("Impuestos_Retenidos");
            csvWriter.WriteField("Total");
            csvWriter.WriteField("Estatus");
            csvWriter.WriteField("Fecha_Emision");
            csvWriter.WriteField("Fecha_Timbrado");
            csvWriter.WriteField("Fecha_Cancelacion");
            csvWriter.WriteField("Operaciones_Existentes");
            csvWriter.WriteField("No_Localizado");
        }
        private void createBody()
        {
            var list = getListaEncabezado();
            string path = _pathFull;

            // Passing false for append replaces any existing file, and with Encoding.UTF8 the
            // StreamWriter writes a byte order mark before the first field.
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
            using (CsvWriter csvWriter = new CsvWriter(writer))
            {
                // A field that contains a comma, such as the amounts or joined lists below, is
                // wrapped in double quotes, and any quote inside a field is doubled.
                csvWriter.Configuration.Delimiter = ",";
                csvWriter.Configuration.Quote = '\"';
                csvWriter.Configuration.Escape = '\"';
                csvWriter.Configuration.HasHeaderRecord = true;

                // The header names go through the same writer, so they follow the same quoting
                // rules, and NextRecord ends that first line.
                foreach (var cfdi in list)
                {
                    csvWriter.WriteField(cfdi);
                }
                csvWriter.NextRecord();

                // Row number for the N° column, starting at 1, so the third voucher is written
                // with 3.
                var contador = 1;

                foreach (var itemComprobate in _body)
                {
                    var conceptos = itemComprobate.Comprobante.Conceptos;
                    var CFDIRelacionados = itemComprobate.Comprobante.CFDIRelacionados;
                    var listaCFDIRelacionados = itemComprobate.Comprobante.ListaCFDIRelacionados;

                    // The mapped model supplies most columns. The writes below must keep the order
                    // of getListaEncabezado position by position, 33 fields in all, or values land
                    // under the wrong headers.
                    var comprobante = itemComprobate.Comprobante.MapingModelToComprobateNorvinixModel();
                    var compra = comprobante;
                    csvWriter.WriteField(contador.ToString());
                    csvWriter.WriteField(compra.Version);
                    csvWriter.WriteField(CFDIUtil.convertTipoComprobante(compra.Tipo));
                    csvWriter.WriteField(compra.UUID);
                    csvWriter.WriteField(compra.Serie);
                    csvWriter.WriteField(compra.Folio);
                    csvWriter.WriteField(compra.Tipo_Descarga);
                    csvWriter.WriteField(compra.RFC_Emisor);
                    csvWriter.WriteField(compra.Nombre_Emisor);
                    csvWriter.WriteField(CFDIUtil.convertRegimenFiscalUtil(compra?.Regimen_Emisor));
                    csvWriter.WriteField(compra.RFC_Receptor);
                    csvWriter.WriteField(compra.Nombre_Receptor);
                    csvWriter.WriteField(CFDIUtil.convertRegimenFiscalUtil(compra?.Regimen_Receptor));
                    csvWriter.WriteField(compra.CP);
                    csvWriter.WriteField(CFDIUtil.convertMetodoPago(compra?.Metodo_Pago));
                    csvWriter.WriteField(CFDIUtil.convertFormaPagoUtil(compra?.Forma_Pago));
                    // Use is read from the original voucher's receptor. If the receptor is null,
                    // null is passed to the converter instead of throwing here.
                    csvWriter.WriteField(CFDIUtil.convertUsoCFDIUtil(itemComprobate?.Comprobante?.Receptor?.UsoCFDI));
                    csvWriter.WriteField(CFDIUtil.convertMoneda(compra?.Moneda));
                    csvWriter.WriteField(compra.Tipo_de_Cambio);
                    csvWriter.WriteField(compra.UUID_Sustitucion);
                    var cfdis = "";
                    foreach (var cfdi in listaCFDIRelacionados)
                    {
                        // Joins the related UUIDs with " ," so A, B and C give "A ,B ,C". No
                        // related documents leaves the field empty. A first UUID that is null or
                        // empty is replaced by the next one rather than joined.
                        cfdis = string.IsNullOrEmpty(cfdis) ? cfdi.UUID : string.Join(" ,", cfdis, cfdi.UUID);
                    }
                    csvWriter.WriteField(cfdis);
                    csvWriter.WriteField(CFDIUtil.convertExportacionUtil(compra?.Exportacion));
                    var conceptosUUID = "";
                    foreach (var concepto in conceptos)
                    {
                        // Same joining rule for the concept descriptions, so a voucher with one
                        // concept gets its description unchanged.
                        conceptosUUID = string.IsNullOrEmpty(conceptosUUID) ? concepto.Descripcion : string.Join(" ,", conceptosUUID, concepto.Descripcion);
                    }
                    csvWriter.WriteField(conceptosUUID);
                    // Format N uses the current culture's separators with two decimals, so 1234.5
                    // becomes 1,234.50 under en-US, and the writer then quotes it because of the
                    // comma.
                    csvWriter.WriteField(compra.SubTotal.ToString("N"));
                    csvWriter.WriteField(compra.Impuestos_Transladados.ToString("N"));
                    csvWriter.WriteField(compra.Impuestos_Retenidos.ToString("N"));
                    csvWriter.WriteField(compra.Total.ToString("N"));
                    csvWriter.WriteField(compra.Estatus);
                    // Dates are read from the original voucher, not the mapped model. TimbreFiscal
                    // must be non-null, or the next line throws.
                    csvWriter.WriteField(DatetimeUtils.dateFormatMX(itemComprobate.Comprobante.Fecha));
                    csvWriter.WriteField(DatetimeUtils.dateFormatMX(itemComprobate.Comprobante.TimbreFiscal.FechaTimbrado));
                    csvWriter.WriteField(FechaCancelacionUtil.verifcarFechaCancelacionToString(itemComprobate.Comprobante.FechaCancelacion));
                    csvWriter.WriteField(compra.Operaciones_Existentes);
                    csvWriter.WriteField(compra.No_Localizado);

                    csvWriter.NextRecord();
                    contador += 1;
                }
                // Pushes the buffered records into the StreamWriter before the using blocks
                // dispose both writers and close the file.
                csvWriter.Flush();
            }
        }
        /// <summary>
        /// Nothing to release here, because createBody closes the file inside its using blocks.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// Writes nothing, since create already produced the file at PathFull. It logs the given
        /// path, catches any error from logging and returns this.
        /// </summary>
        public IReporter save(string path)
        {

            try
            {
                LoggerService.LogInfo("Guardando el reporte: " + path);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en generar el reporte CSV especializado | " + ex.Message);
            }
            return this;
        }

        /// <summary>
        /// Builds a new list on each call, so a caller may change it freely. Its 33 names, in
        /// order, are the columns that createBody writes for each voucher.
        /// </summary>
        public static List<string> getListaEncabezado()
        {
            List<string> encabezados = new List<string>() {"N°", "Versión", "Tipo", "UUID", "Serie"
                , "Folio", "Tipo_Descarga", "RFC_Emisor", "Nombre_Emisor", "Regimen_Emisor", "RFC_Receptor"
                , "Nombre_Receptor", "Regimen_Receptor", "CP", "Metodo_Pago", "Forma_Pago", "Uso","Moneda"
                , "Tipo_de_Cambio", "UUID_Sustitucion" , "CFDIS_Relacionados"
                , "Exportacion", "Conceptos", "SubTotal", "Impuestos_Transladados"
                , "Impuestos_Retenidos", "Total", "Estatus", "Fecha_Emision", "Fecha_Timbrado", "Fecha_Cancelacion"
                , "Operaciones_Existentes", "No_Localizado"};
            return encabezados;
        }


    }
}
