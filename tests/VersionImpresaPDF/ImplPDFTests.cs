/*
 * Checks the printed PDF that ImplPDF builds from stamped XML documents: a CFDI 4.0 invoice and
 * variants of it, a withholding with a premios complement, and a Pagos 2.0 payment. Each test
 * writes its XML into a fresh temp folder made by Carpeta and deserializes it with
 * DeserializaCFDIFactory. It then wraps the result in Parametros and hands that, with the storage
 * paths from Configuracion, to ImplPDF. After generar or generarRetencionAsync, getUrlpdf gives
 * the written file, which Texto reads back as raw text so the assertions can search for labels and
 * values. Variants are made only by string replacement on the constant XML.
 */
using System;
using System.IO;
using System.Text;
using CFDI.src.Complementos.IO;
using Common.Enum;
using Common.src.Model.Configuraciones;
using VersionImpresaPDF.Impl;
using VersionImpresaPDF.Model;
using Xunit;

namespace Tests.VersionImpresaPDF
{
    public class ImplPDFTests
    {
        /// <summary>
        /// The XML and PDF files are named after these UUIDs, and each one also fills the {0}
        /// placeholder of Timbre, so the stamp carries the same UUID as the file name.
        /// </summary>
        private const string Uuid = "5FB2822E-396D-4725-8521-CDC4BDD20CCF";
        private const string UuidRetencion = "7A1C3D2E-1111-4222-8333-444455556666";
        /// <summary>
        /// The same value goes into the document's Sello and into the stamp's SelloCFD, so the two
        /// agree.
        /// </summary>
        private const string Sello = "c2VsbG8tZGVsLWVtaXNvci1wYXJhLWxhLXBydWViYQ==";

        /// <summary>
        /// Stamp fragment spliced into both documents. Its {0} is filled with string.Replace, not
        /// string.Format. The stylesheet written by Carpeta turns it into the pipe-separated text
        /// that the first test looks for in the PDF.
        /// </summary>
        private const string Timbre = @"<tfd:TimbreFiscalDigital Version=""1.1"" UUID=""{0}"" FechaTimbrado=""2024-01-05T10:16:00"" RfcProvCertif=""SAT970701NN3""
      SelloCFD=""" + Sello + @""" NoCertificadoSAT=""30001000000500003456"" SelloSAT=""c2VsbG8tZGVsLXNhdA==""/>";

        /// <summary>
        /// Minimal stamped CFDI 4.0 invoice with one concept: SubTotal 1000.00 plus IVA transferred
        /// at 0.16 (160.00) gives Total 1160.00, the figures the first test expects in the totals
        /// table.
        /// </summary>
        private const string Cfdi40 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""A"" Folio=""123"" Fecha=""2024-01-05T10:15:00"" FormaPago=""03"" NoCertificado=""30001000000500003416""
  Sello=""" + Sello + @""" Certificado=""MIIB"" SubTotal=""1000.00"" Moneda=""MXN"" Total=""1160.00""
  TipoDeComprobante=""I"" Exportacion=""01"" MetodoPago=""PUE"" LugarExpedicion=""06000"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XAXX010101000"" Nombre=""PUBLICO EN GENERAL"" DomicilioFiscalReceptor=""06000"" RegimenFiscalReceptor=""616"" UsoCFDI=""S01""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111506"" Cantidad=""1"" ClaveUnidad=""E48"" Unidad=""Servicio"" Descripcion=""Servicio de consultoria"" ValorUnitario=""1000.00"" Importe=""1000.00"" ObjetoImp=""02"">
      <cfdi:Impuestos>
        <cfdi:Traslados>
          <cfdi:Traslado Base=""1000.00"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""160.00""/>
        </cfdi:Traslados>
      </cfdi:Impuestos>
    </cfdi:Concepto>
  </cfdi:Conceptos>
  <cfdi:Impuestos TotalImpuestosTrasladados=""160.00"">
    <cfdi:Traslados>
      <cfdi:Traslado Base=""1000.00"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""160.00""/>
    </cfdi:Traslados>
  </cfdi:Impuestos>
  <cfdi:Complemento>
    " + Timbre + @"
  </cfdi:Complemento>
</cfdi:Comprobante>";

        /// <summary>
        /// Withholding 2.0 with a premios complement: a 5000.00 operation, all of it taxed and none
        /// exempt, with 500.00 withheld, which gives the values the retention test looks for.
        /// </summary>
        private const string RetencionPremios = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<retenciones:Retenciones xmlns:retenciones=""http://www.sat.gob.mx/esquemas/retencionpago/2"" xmlns:premios=""http://www.sat.gob.mx/esquemas/retencionpago/1/premios"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""2.0"" FolioInt=""R1"" NoCertificado=""30001000000500003416"" Certificado=""MIIB"" Sello=""" + Sello + @""" FechaExp=""2024-02-01T09:00:00"" LugarExpRetenc=""06000"" CveRetenc=""16"" DescRetenc=""Premios"">
  <retenciones:Emisor RfcE=""EKU9003173C9"" NomDenRazSocE=""ESCUELA KEMPER URGATE"" RegimenFiscalE=""601""/>
  <retenciones:Receptor NacionalidadR=""Nacional""><retenciones:Nacional RfcR=""XAXX010101000"" NomDenRazSocR=""PUBLICO EN GENERAL"" DomicilioFiscalR=""06000""/></retenciones:Receptor>
  <retenciones:Periodo MesIni=""1"" MesFin=""1"" Ejercicio=""2024""/>
  <retenciones:Totales MontoTotOperacion=""5000.00"" MontoTotGrav=""5000.00"" MontoTotExent=""0.00"" MontoTotRet=""500.00"">
    <retenciones:ImpRetenidos BaseRet=""5000.00"" ImpuestoRet=""001"" MontoRet=""500.00"" TipoPagoRet=""01""/>
  </retenciones:Totales>
  <retenciones:Complemento>
    <premios:Premios Version=""1.0"" EntidadFederativa=""09"" MontTotPago=""5000.00"" MontTotPagoGrav=""5000.00"" MontTotPagoExent=""0.00""/>
    " + Timbre + @"
  </retenciones:Complemento>
</retenciones:Retenciones>";

        // Cadena original of the stamp: ||Version|UUID|FechaTimbrado|RfcProvCertif|SelloCFD|NoCertificadoSAT||
        private const string XsltTimbre = @"<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital"">
  <xsl:output method=""text""/>
  <xsl:template match=""/tfd:TimbreFiscalDigital"">||<xsl:value-of select=""@Version""/>|<xsl:value-of select=""@UUID""/>|<xsl:value-of select=""@FechaTimbrado""/>|<xsl:value-of select=""@RfcProvCertif""/>|<xsl:value-of select=""@SelloCFD""/>|<xsl:value-of select=""@NoCertificadoSAT""/>||</xsl:template>
</xsl:stylesheet>";

        [Fact]
        public void GenerarEscribeElPDFDeUnCFDI40ConSuUUIDYTotales()
        {
            string dir = Carpeta();
            string xml = Path.Combine(dir, Uuid + ".xml");
            // The placeholder is filled before writing because the factory is given a file path,
            // not an XML string.
            File.WriteAllText(xml, Cfdi40.Replace("{0}", Uuid));
            var comprobante = new DeserializaCFDIFactory().selectTypeOfCFDI(xml);
            comprobante.PathFull = xml;
            var parametros = new Parametros
            {
                TipoStatus = Status.VIGENTE,
                ComprobanteCFDI = comprobante,
                URLPDF = Path.Combine(dir, "pdf")
            };

            var pdf = new ImplPDF(parametros, Configuracion(dir));
            pdf.generar();

            // The PDF is expected under URLPDF, named with the UUID and a .pdf extension.
            Assert.Equal(Path.Combine(parametros.URLPDF, Uuid + ".pdf"), pdf.getUrlpdf());
            string texto = Texto(pdf.getUrlpdf());
            Assert.Contains("folioFiscal: " + Uuid, texto);
            // This prefix is the output of the test stylesheet applied to the stamp, so finding it
            // shows the XSLT was read from under PathXLST.
            Assert.Contains("||1.1|" + Uuid + "|2024-01-05T10:16:00|", texto);
            Assert.Contains("Descripcion: SubTotal; Importe: 1000", texto);
            // The 16.00% label comes from TasaOCuota 0.160000 shown as a percentage with two
            // decimals.
            Assert.Contains("Descripcion: Total Trasladados IVA 16.00%; Importe: 160", texto);
            Assert.Contains("Descripcion: Total; Importe: 1160", texto);
        }

        /// <summary>
        /// The amount in words of the PDF spells the hundreds as Spanish words: 250.50 is
        /// "Doscientos Cincuenta", not "Dos Cien Cincuenta".
        /// </summary>
        [Fact]
        public void ElImporteConLetraDeUnCFDI40DiceLasCentenas()
        {
            string dir = Carpeta();
            string xml = Path.Combine(dir, Uuid + ".xml");
            // Only Total changes, while SubTotal and the taxes stay at 1000 and 160, so the words
            // can only come from Total. Trace: 250.50 splits into 250, written Doscientos
            // Cincuenta, and 50 cents, written 50/100.
            File.WriteAllText(xml, Cfdi40.Replace("{0}", Uuid).Replace(@"Total=""1160.00""", @"Total=""250.50"""));
            var comprobante = new DeserializaCFDIFactory().selectTypeOfCFDI(xml);
            comprobante.PathFull = xml;
            var parametros = new Parametros { TipoStatus = Status.VIGENTE, ComprobanteCFDI = comprobante, URLPDF = Path.Combine(dir, "pdf") };

            var pdf = new ImplPDF(parametros, Configuracion(dir));
            pdf.generar();

            Assert.Contains("montoTotalTexto: Doscientos Cincuenta Pesos 50/100", Texto(pdf.getUrlpdf()));
        }

        /// <summary>
        /// A CFDI 4.0 with two groups of related documents: the relation-type table lists only the
        /// documents of the group whose type it shows, not those of the other group.
        /// </summary>
        [Fact]
        public void LosRelacionadosDeUnGrupoNoSeMezclanConLosDeOtro()
        {
            string dir = Carpeta();
            string xml = Path.Combine(dir, Uuid + ".xml");
            // Two CfdiRelacionados groups, of types 01 and 04 with one UUID each, are inserted
            // ahead of Emisor, which is where the elements go in the CFDI 4.0 order.
            File.WriteAllText(xml, Cfdi40.Replace("{0}", Uuid).Replace("  <cfdi:Emisor ",
                @"  <cfdi:CfdiRelacionados TipoRelacion=""01""><cfdi:CfdiRelacionado UUID=""11111111-1111-4111-8111-111111111111""/></cfdi:CfdiRelacionados>
  <cfdi:CfdiRelacionados TipoRelacion=""04""><cfdi:CfdiRelacionado UUID=""44444444-4444-4444-8444-444444444444""/></cfdi:CfdiRelacionados>
  <cfdi:Emisor "));
            var comprobante = new DeserializaCFDIFactory().selectTypeOfCFDI(xml);
            comprobante.PathFull = xml;
            var parametros = new Parametros { TipoStatus = Status.VIGENTE, ComprobanteCFDI = comprobante, URLPDF = Path.Combine(dir, "pdf") };

            var pdf = new ImplPDF(parametros, Configuracion(dir));
            pdf.generar();

            string texto = Texto(pdf.getUrlpdf());
            // The later group, of type 04, is the one expected in the table, and the UUID of the
            // type 01 group must not leak into it.
            Assert.Contains("UUIDRelacionado: 44444444-4444-4444-8444-444444444444", texto);
            Assert.DoesNotContain("UUIDRelacionado: 11111111-1111-4111-8111-111111111111", texto);
        }

        [Fact]
        public void UnaRetencionConPremiosTomaSuPropiaVersionImpresa()
        {
            string dir = Carpeta();
            string xml = Path.Combine(dir, UuidRetencion + ".xml");
            File.WriteAllText(xml, RetencionPremios.Replace("{0}", UuidRetencion));
            // Withholdings go through selectTypeOfRetencion and are passed as RetencionCFDI
            // instead of ComprobanteCFDI, with IsRetencion set to true.
            var retencion = new DeserializaCFDIFactory().selectTypeOfRetencion(xml);
            retencion.PathFull = xml;
            var parametros = new Parametros
            {
                TipoStatus = Status.VIGENTE,
                RetencionCFDI = retencion,
                URLPDF = Path.Combine(dir, "pdf"),
                IsRetencion = true
            };

            var pdf = new ImplPDF(parametros, Configuracion(dir));
            // The test method is synchronous, so it blocks until the async generation ends before
            // reading the file.
            pdf.generarRetencionAsync().GetAwaiter().GetResult();

            string texto = Texto(pdf.getUrlpdf());
            Assert.Contains("montoTotOperacion: 5000", texto);
            // These values come from the premios complement, not from the withholding totals, so
            // the complement section must be printed.
            Assert.Contains("EntidadFederativa: 09; MontTotPago: 5000", texto);
        }

        /// <summary>
        /// PDF of a Pagos 2.0 payment (as the payments screen asks for it): the tax bases of its
        /// related document are the BaseDR of the XML, not the tax amounts.
        /// </summary>
        [Fact]
        public void ElPDFDeUnPagoMuestraLasBasesDeSuDocumentoRelacionado()
        {
            string dir = Carpeta();
            // Borrows the payment XML and its UUID from RecepcionPagosTests, so that document's
            // contents decide the traslados figures.
            string xml = Path.Combine(dir, Tests.Negocio.RecepcionPagosTests.UuidPago + ".xml");
            // Adds a withholding group before TrasladosDR. BaseDR 431.03 at a rate of 0.10 gives
            // ImporteDR 43.10, so printing the amount instead of the base would show 43.10 and
            // fail the last assertion.
            File.WriteAllText(xml, Tests.Negocio.RecepcionPagosTests.Pago20.Replace("<pago20:TrasladosDR>",
                @"<pago20:RetencionesDR><pago20:RetencionDR BaseDR=""431.03"" ImpuestoDR=""001"" TipoFactorDR=""Tasa"" TasaOCuotaDR=""0.100000"" ImporteDR=""43.10""/></pago20:RetencionesDR>
              <pago20:TrasladosDR>"));
            var comprobante = new DeserializaCFDIFactory().selectTypeOfCFDI(xml);
            comprobante.PathFull = xml;
            var parametros = new Parametros { TipoStatus = Status.VIGENTE, ComprobanteCFDI = comprobante, URLPDF = Path.Combine(dir, "pdf") };

            var pdf = new ImplPDF(parametros, Configuracion(dir));
            pdf.generar();

            string texto = Texto(pdf.getUrlpdf());
            Assert.Contains("BaseTrasladosDR: 431.03", texto);
            Assert.Contains("BaseRetencionDR: 431.03", texto);
        }

        private static string Carpeta()
        {
            // A new GUID per call keeps tests from sharing files. The pdf subfolder is created in
            // advance as the output target.
            string dir = Path.Combine(Path.GetTempPath(), "pdf021_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "pdf"));
            // The layouts name the stylesheets with Windows separators; write them where either reading finds them.
            foreach (string version in new[] { "V10\\cadenaoriginal_3_2.xslt", "V11\\cadenaoriginal_3_3.xslt" })
            {
                // Splitting on the backslash gives the version folder, such as V10, and the
                // stylesheet file name.
                string[] partes = version.Split('\\');
                Directory.CreateDirectory(Path.Combine(dir, "xslt", "CadenaOriginal", partes[0]));
                File.WriteAllText(Path.Combine(dir, "xslt", "CadenaOriginal", partes[0], partes[1]), XsltTimbre);
                // On Windows this is the same file as the write above. Elsewhere the backslash is
                // an ordinary file-name character, so this creates a single file directly inside
                // xslt whose name keeps the backslashes.
                File.WriteAllText(Path.Combine(dir, "xslt", "CadenaOriginal\\" + version), XsltTimbre);
            }
            return dir;
        }

        private static Configuracion Configuracion(string dir)
        {
            var configuracion = new Configuracion();
            // Carpeta fills only the xslt folder; the plantillas and img paths point to folders
            // these tests never create.
            configuracion.Storage.PathXLST = Path.Combine(dir, "xslt");
            configuracion.Storage.PathPlantillas = Path.Combine(dir, "plantillas");
            configuracion.Storage.PathImg = Path.Combine(dir, "img");
            return configuracion;
        }

        private static string Texto(string pdf)
        {
            // ISO-8859-1 maps every byte to one character, so the binary parts of the PDF read
            // without decoding errors and ASCII labels stay searchable.
            string texto = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf));
            // Checks the file has a PDF header before any Contains assertion searches its text.
            Assert.StartsWith("%PDF-", texto);
            return texto;
        }
    }
}
