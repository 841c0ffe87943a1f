/*
 * Tests how DeserializaCFDIFactory turns XML files into document objects. Each test writes its XML
 * to a uniquely named temporary file and passes the path to selectTypeOfCFDI,
 * selectTypeOfRetencion or selectTypeOfCFDIAsync. It then checks the objects that come back and
 * deletes the file in a finally block. The cases cover invoice versions 3.0 to 4.0, payments 2.0,
 * payroll 1.1 and 1.2, and withholding 1.0 and 2.0. A recurring rule is that a child node which
 * cannot be read is dropped: it must not repeat the node before it and must not stop the nodes
 * after it from being read. Files that cannot be read at all, are missing, or lack the header date
 * must raise an Exception whose message starts with "XML mal formado".
 */
using System;
using System.IO;
using System.Linq;
using CFDI.src.Complementos.IO;
using Xunit;

namespace Tests.CFDI
{
    public class DeserializaCFDIFactoryTests
    {
        /// <summary>
        /// This payments 4.0 document is the base that several tests edit with string.Replace.
        /// Replace returns the text unchanged when its target is absent, so editing attributes or
        /// spacing here can quietly turn those tests into checks of the unedited document.
        /// </summary>
        private const string CFDI40_PAGOS20 =
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:pago20=""http://www.sat.gob.mx/Pagos20"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""P"" Folio=""17"" Fecha=""2024-03-05T10:20:30"" Sello=""c2VsbG8="" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA==""
  SubTotal=""0"" Moneda=""XXX"" Total=""0"" TipoDeComprobante=""P"" Exportacion=""01"" LugarExpedicion=""06600"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalReceptor=""76343"" RegimenFiscalReceptor=""601"" UsoCFDI=""CP01""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111506"" Cantidad=""1"" ClaveUnidad=""ACT"" Descripcion=""Pago"" ValorUnitario=""0"" Importe=""0"" ObjetoImp=""01""/>
  </cfdi:Conceptos>
  <cfdi:Complemento>
    <pago20:Pagos Version=""2.0"">
      <pago20:Totales TotalTrasladosBaseIVA16=""1000.00"" TotalTrasladosImpuestoIVA16=""160.00"" MontoTotalPagos=""1160.00""/>
      <pago20:Pago FechaPago=""2024-03-04T12:00:00"" FormaDePagoP=""03"" MonedaP=""MXN"" TipoCambioP=""1"" Monto=""1160.00"" NumOperacion=""OP-991"">
        <pago20:DoctoRelacionado IdDocumento=""A1B2C3D4-E5F6-4A7B-8C9D-0E1F2A3B4C5D"" Serie=""F"" Folio=""501"" MonedaDR=""MXN"" EquivalenciaDR=""1"" NumParcialidad=""1"" ImpSaldoAnt=""1160.00"" ImpPagado=""1160.00"" ImpSaldoInsoluto=""0.00"" ObjetoImpDR=""02"">
          <pago20:ImpuestosDR>
            <pago20:TrasladosDR>
              <pago20:TrasladoDR BaseDR=""1000.00"" ImpuestoDR=""002"" TipoFactorDR=""Tasa"" TasaOCuotaDR=""0.160000"" ImporteDR=""160.00""/>
            </pago20:TrasladosDR>
          </pago20:ImpuestosDR>
        </pago20:DoctoRelacionado>
        <pago20:ImpuestosP>
          <pago20:TrasladosP>
            <pago20:TrasladoP BaseP=""1000.00"" ImpuestoP=""002"" TipoFactorP=""Tasa"" TasaOCuotaP=""0.160000"" ImporteP=""160.00""/>
          </pago20:TrasladosP>
        </pago20:ImpuestosP>
      </pago20:Pago>
    </pago20:Pagos>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""9F2D6C1E-3B4A-4C5D-8E7F-1A2B3C4D5E6F"" FechaTimbrado=""2024-03-05T10:21:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""00001000000500000002"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";

        /// <summary>
        /// Writes the given XML to a new temporary file and returns its path. The caller must
        /// delete the file.
        /// </summary>
        private static string Escribir(string contenido)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets a fresh name
            // and tests running side by side do not overwrite each other's files.
            string path = Path.Combine(Path.GetTempPath(), "cfdi008_" + Guid.NewGuid().ToString("N") + ".xml");
            // WriteAllText without an encoding argument writes UTF-8 without a byte order mark,
            // which agrees with the UTF-8 declared in the XML headers, including the accented text
            // in the payroll test.
            File.WriteAllText(path, contenido);
            return path;
        }

        [Fact]
        public void ReadsCfdi40WithPagos20Complement()
        {
            string path = Escribir(CFDI40_PAGOS20);
            try
            {
                // The file path is the only input; the factory reads and parses the file itself.
                var comprobante = new DeserializaCFDIFactory().selectTypeOfCFDI(path);

                Assert.Equal("4.0", comprobante.getVersion());
                Assert.Equal("P", comprobante.getTipoComprobante());
                Assert.Equal("EKU9003173C9", comprobante.getEmisor().getRFC().getRFC());
                Assert.Equal("XIA190128J61", comprobante.getReceptor().getRFC().getRFC());
                Assert.Equal("9F2D6C1E-3B4A-4C5D-8E7F-1A2B3C4D5E6F", comprobante.getTimbreFiscal().getUUID().getUUIDMayusculas());

                var pagos = comprobante.getPagos();
                Assert.Equal("2.0", pagos.getVersion());
                // The third argument rounds both doubles to 2 decimal places before comparing, so
                // amounts parsed from text such as "1160.00" are compared as 1160.
                Assert.Equal(1160.00, pagos.getTotales().getMontoTotalPagos(), 2);
                var pago = Assert.Single(pagos.getPagos());
                Assert.Equal(1160.00, pago.getMonto(), 2);
                Assert.Equal("MXN", pago.getMoneda());
                Assert.Equal("OP-991", pago.getNumeroOperacion());

                var documento = Assert.Single(pago.getDocumentosRelacionados());
                Assert.Equal("A1B2C3D4-E5F6-4A7B-8C9D-0E1F2A3B4C5D", documento.getIDDocumento());
                Assert.Equal("02", documento.getObjetoImpDR());
                // The paid amount comes from ImpPagado (1160.00) and the outstanding balance from
                // ImpSaldoInsoluto (0.00) of the related document.
                Assert.Equal(1160.00, documento.getDetalleMontoPagado().getImpuestoPagado(), 2);
                Assert.Equal(0.00, documento.getDetalleMontoPagado().getImpuestoSaldoInsoluto(), 2);
                var trasladoDR = Assert.Single(documento.getTrasladosDR());
                Assert.Equal("002", trasladoDR.getImpuestoDR());
                Assert.Equal(160.00, trasladoDR.getImporteDR(), 2);

                var impuestosP = Assert.Single(pago.getImpuestoP());
                var trasladoP = Assert.Single(impuestosP.getTrasladoP());
                Assert.Equal(1000.00, trasladoP.getBaseP(), 2);
                // TasaOCuotaP "0.160000" must read as 0.16, checked to 6 decimal places, which is
                // the precision the text carries.
                Assert.Equal(0.16, trasladoP.getTasaOCuotaP(), 6);
                Assert.Equal(160.00, trasladoP.getImporteP(), 2);
            }
            finally
            {
                // Deletion sits in finally so a failed assertion still removes the temporary file.
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadsRetenciones20ThroughTheRetentionBranch()
        {
            string path = Escribir(
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<retenciones:Retenciones xmlns:retenciones=""http://www.sat.gob.mx/esquemas/retencionpago/2"" xmlns:intp=""http://www.sat.gob.mx/esquemas/retencionpago/1/intereses""
  Version=""2.0"" FolioInt=""R1"" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA=="" Sello=""c2VsbG8="" FechaExp=""2023-02-01T10:00:00"" LugarExpRetenc=""06600"" CveRetenc=""16"">
  <retenciones:Emisor RfcE=""EKU9003173C9"" NomDenRazSocE=""ESCUELA KEMPER URGATE"" RegimenFiscalE=""601""/>
  <retenciones:Receptor NacionalidadR=""Nacional""><retenciones:Nacional RfcR=""XIA190128J61"" NomDenRazSocR=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalR=""76343""/></retenciones:Receptor>
  <retenciones:Periodo MesIni=""01"" MesFin=""12"" Ejercicio=""2022""/>
  <retenciones:Totales MontoTotOperacion=""1000.00"" MontoTotGrav=""1000.00"" MontoTotExent=""0"" MontoTotRet=""100.00""/>
  <retenciones:Complemento>
    <intp:Intereses Version=""1.0"" SistFinanciero=""SI"" RetiroAORESRetInt=""NO"" OperFinancDerivad=""NO"" MontIntNominal=""1000"" MontIntReal=""900"" Perdida=""0""/>
  </retenciones:Complemento>
</retenciones:Retenciones>");
            try
            {
                var factory = new DeserializaCFDIFactory();
                // The factory is kept in a variable because isRetencion is asked of the same
                // instance after selectTypeOfRetencion has run.
                var retencion = factory.selectTypeOfRetencion(path);

                // isRetencion must report true once a withholding document has been read through
                // this factory.
                Assert.True(factory.isRetencion());
                Assert.Equal("2.0", retencion.getVersion());
                Assert.Equal("2022", retencion.getPeriodo().getEjercicio());
                Assert.Equal("SI", retencion.getIntereses().getSistFinanciero());
                // MontIntReal "900" must come back as 900 from the interest complement.
                Assert.Equal(900, retencion.getIntereses().getMontIntReal(), 2);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadsTheForeignRecipientOfRetenciones20()
        {
            string path = Escribir(
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<retenciones:Retenciones xmlns:retenciones=""http://www.sat.gob.mx/esquemas/retencionpago/2""
  Version=""2.0"" FolioInt=""R2"" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA=="" Sello=""c2VsbG8="" FechaExp=""2023-02-01T10:00:00"" LugarExpRetenc=""06600"" CveRetenc=""14"">
  <retenciones:Emisor RfcE=""EKU9003173C9"" NomDenRazSocE=""ESCUELA KEMPER URGATE"" RegimenFiscalE=""601""/>
  <retenciones:Receptor NacionalidadR=""Extranjero""><retenciones:Extranjero NumRegIdTribR=""998877665544332211"" NomDenRazSocR=""WORLD WIDE COMPANY INC""/></retenciones:Receptor>
  <retenciones:Periodo MesIni=""01"" MesFin=""12"" Ejercicio=""2022""/>
  <retenciones:Totales MontoTotOperacion=""1000.00"" MontoTotGrav=""1000.00"" MontoTotExent=""0"" MontoTotRet=""100.00""/>
</retenciones:Retenciones>");
            try
            {
                // The recipient here carries only the foreign child element, with no RFC. The name
                // and tax registration number must still be read from it.
                var receptor = new DeserializaCFDIFactory().selectTypeOfRetencion(path).getReceptor();

                Assert.NotNull(receptor);
                Assert.Equal("WORLD WIDE COMPANY INC", receptor.getNombre());
                Assert.Equal("998877665544332211", receptor.getNumeroRegistroTributario());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AnUnreadableTaxNodeOfAConceptIsNeitherRepeatedNorStopsTheOthers()
        {
            // In this document the first transfer lacks Base and the second withholding lacks
            // Importe. A bad node therefore sits before a good one in one list and after a good
            // one in the other.
            string path = Escribir(
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4""
  Version=""4.0"" Serie=""F"" Folio=""8"" Fecha=""2024-03-05T10:20:30"" Sello=""c2VsbG8="" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA==""
  SubTotal=""1000.00"" Moneda=""MXN"" Total=""1060.00"" TipoDeComprobante=""I"" Exportacion=""01"" LugarExpedicion=""06600"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalReceptor=""76343"" RegimenFiscalReceptor=""601"" UsoCFDI=""G03""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""80111600"" Cantidad=""1"" ClaveUnidad=""E48"" Descripcion=""Servicio"" ValorUnitario=""1000.00"" Importe=""1000.00"" ObjetoImp=""02"">
      <cfdi:Impuestos>
        <cfdi:Traslados>
          <cfdi:Traslado Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""160.00""/>
          <cfdi:Traslado Base=""1000.00"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""160.00""/>
        </cfdi:Traslados>
        <cfdi:Retenciones>
          <cfdi:Retencion Base=""1000.00"" Impuesto=""001"" TipoFactor=""Tasa"" TasaOCuota=""0.100000"" Importe=""100.00""/>
          <cfdi:Retencion Base=""1000.00"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.106667""/>
        </cfdi:Retenciones>
      </cfdi:Impuestos>
    </cfdi:Concepto>
  </cfdi:Conceptos>
</cfdi:Comprobante>");
            try
            {
                var concepto = Assert.Single(new DeserializaCFDIFactory().selectTypeOfCFDI(path).getConceptos());

                // The single transfer must be the second one, with base 1000. The first node being
                // unreadable must neither stop the reading nor be kept.
                Assert.Equal(1000.00, Assert.Single(concepto.getImpuestoTrasladado()).getBase(), 2);
                // The single withholding must be the first one, with amount 100. Two entries here
                // would mean the unreadable second node repeated the first.
                Assert.Equal(100.00, Assert.Single(concepto.getImpuestoRetenido()).getImporte(), 2);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A 3.x concept with its property account: the account reaches the list that the storing and
        /// printing code read, whatever the version.
        /// </summary>
        [Theory]
        [InlineData("3.0")]
        [InlineData("3.2")]
        [InlineData("3.3")]
        public void ThePropertyAccountOfAConceptIsKept(string version)
        {
            // Version 3.3 uses capitalised attribute names with RegimenFiscal as an attribute.
            // Versions 3.0 and 3.2 use lower-case names with RegimenFiscal as a child element, and
            // the version string is spliced into the version attribute. All three use the cfd/3
            // namespace.
            string path = Escribir(version == "3.3" ?
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/3"" Version=""3.3"" Serie=""A"" Folio=""1"" Fecha=""2019-01-05T10:00:00"" Sello=""c2VsbG8="" FormaPago=""03"" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA=="" SubTotal=""1000.00"" Moneda=""MXN"" Total=""1000.00"" TipoDeComprobante=""I"" MetodoPago=""PUE"" LugarExpedicion=""06600"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" UsoCFDI=""G03""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""80131500"" Cantidad=""1"" ClaveUnidad=""E48"" Descripcion=""Renta"" ValorUnitario=""1000.00"" Importe=""1000.00""><cfdi:CuentaPredial Numero=""12345""/></cfdi:Concepto>
  </cfdi:Conceptos>
</cfdi:Comprobante>" :
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/3"" version=""" + version + @""" serie=""A"" folio=""1"" fecha=""2014-01-05T10:00:00"" sello=""c2VsbG8="" formaDePago=""Pago en una sola exhibicion"" noCertificado=""00001000000500000001"" certificado=""Y2VydA=="" subTotal=""1000.00"" total=""1000.00"" tipoDeComprobante=""ingreso"" metodoDePago=""Transferencia"" LugarExpedicion=""Mexico"">
  <cfdi:Emisor rfc=""EKU9003173C9"" nombre=""ESCUELA KEMPER URGATE""><cfdi:RegimenFiscal Regimen=""601""/></cfdi:Emisor>
  <cfdi:Receptor rfc=""XIA190128J61"" nombre=""XENON INDUSTRIAL ARTICLES""/>
  <cfdi:Conceptos>
    <cfdi:Concepto cantidad=""1"" unidad=""No aplica"" descripcion=""Renta"" valorUnitario=""1000.00"" importe=""1000.00""><cfdi:CuentaPredial numero=""12345""/></cfdi:Concepto>
  </cfdi:Conceptos>
  <cfdi:Impuestos/>
</cfdi:Comprobante>");
            try
            {
                var concepto = Assert.Single(new DeserializaCFDIFactory().selectTypeOfCFDI(path).getConceptos());

                // The account number 12345 must appear as the only entry in getListaCuentaPredial,
                // whichever of the three layouts was read.
                Assert.Equal("12345", Assert.Single(concepto.getListaCuentaPredial()).getNumero());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void APagos20PagoMissingItsAmountDoesNotLoseTheNextPago()
        {
            // The Replace inserts, before the real Pago, a self-closed Pago that has no Monto and
            // no children. The payment list then starts with an unreadable entry.
            string path = Escribir(CFDI40_PAGOS20.Replace(
                @"<pago20:Pago FechaPago=""2024-03-04T12:00:00""",
                @"<pago20:Pago FechaPago=""2024-03-01T12:00:00"" FormaDePagoP=""01"" MonedaP=""MXN""/>
      <pago20:Pago FechaPago=""2024-03-04T12:00:00"""));
            try
            {
                // Only the real Pago may remain, and the one without an amount must not take its
                // place.
                var pago = Assert.Single(new DeserializaCFDIFactory().selectTypeOfCFDI(path).getPagos().getPagos());

                Assert.Equal("OP-991", pago.getNumeroOperacion());
                // The surviving Pago must keep its own related document, read after the dropped
                // one.
                Assert.Single(pago.getDocumentosRelacionados());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task UnreadableXmlIsReportedByTheAsyncReaderToo()
        {
            // The start tag is never closed, so the text is not well-formed XML.
            string path = Escribir("<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/4\" Version=\"4.0\"");
            try
            {
                // xUnit's ThrowsAsync and Throws require the exact exception type. The factory
                // must therefore raise System.Exception itself, not a subclass such as
                // XmlException, for this and the following checks to pass.
                var ex = await Assert.ThrowsAsync<Exception>(() => new DeserializaCFDIFactory().selectTypeOfCFDIAsync(path));
                Assert.StartsWith("XML mal formado", ex.Message);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MissingFileIsReportedAsMalformedXml()
        {
            // This path is built but never written, so there is no file to delete afterwards.
            string path = Path.Combine(Path.GetTempPath(), "cfdi008_no_existe_" + Guid.NewGuid().ToString("N") + ".xml");
            // A missing file is reported with the same message prefix as broken XML.
            var ex = Assert.Throws<Exception>(() => new DeserializaCFDIFactory().selectTypeOfCFDI(path));
            Assert.StartsWith("XML mal formado", ex.Message);
        }

        /// <summary>
        /// A header without its date is reported, not handed back as an invoice with no date,
        /// version or totals.
        /// </summary>
        [Theory]
        [InlineData("3.0")]
        [InlineData("3.2")]
        [InlineData("3.3")]
        [InlineData("4.0")]
        public void AHeaderMissingItsDateIsReportedAsMalformedXml(string version)
        {
            // Removing the leading space together with the attribute leaves the header without
            // Fecha and otherwise intact.
            string cfdi40 = CFDI40_PAGOS20.Replace(@" Fecha=""2024-03-05T10:20:30""", "");
            // The 3.3 case reuses the 4.0 text with only the namespace and Version swapped. The
            // 3.0 and 3.2 cases use lower-case attributes with no fecha attribute at all.
            string path = Escribir(version == "4.0" ? cfdi40 : version == "3.3" ? cfdi40.Replace("cfd/4", "cfd/3").Replace(@"Version=""4.0""", @"Version=""3.3""") :
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/3"" version=""" + version + @""" sello=""c2VsbG8="" formaDePago=""Pago en una sola exhibicion"" noCertificado=""00001000000500000001"" certificado=""Y2VydA=="" subTotal=""1000.00"" total=""1000.00"" tipoDeComprobante=""ingreso"" metodoDePago=""Transferencia"" LugarExpedicion=""Mexico"">
  <cfdi:Emisor rfc=""EKU9003173C9"" nombre=""ESCUELA KEMPER URGATE""><cfdi:RegimenFiscal Regimen=""601""/></cfdi:Emisor>
  <cfdi:Receptor rfc=""XIA190128J61"" nombre=""XENON INDUSTRIAL ARTICLES""/>
  <cfdi:Conceptos>
    <cfdi:Concepto cantidad=""1"" unidad=""No aplica"" descripcion=""Renta"" valorUnitario=""1000.00"" importe=""1000.00""/>
  </cfdi:Conceptos>
  <cfdi:Impuestos/>
</cfdi:Comprobante>");
            try
            {
                var ex = Assert.Throws<Exception>(() => new DeserializaCFDIFactory().selectTypeOfCFDI(path));
                Assert.StartsWith("XML mal formado", ex.Message);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void APartMissingItsQuantityIsNotReadAsTheOneBeforeIt()
        {
            // The self-closed concept of the base document is opened to hold two parts. The second
            // part lacks Cantidad and is the only one carrying customs information.
            string path = Escribir(CFDI40_PAGOS20.Replace(@"ObjetoImp=""01""/>", @"ObjetoImp=""01"">
      <cfdi:Parte ClaveProdServ=""84111506"" Cantidad=""1"" Descripcion=""Primera""/>
      <cfdi:Parte ClaveProdServ=""84111506"" Descripcion=""Segunda""><cfdi:InformacionAduanera NumeroPedimento=""23  47  3807  8003832""/></cfdi:Parte>
    </cfdi:Concepto>"));
            try
            {
                var concepto = Assert.Single(new DeserializaCFDIFactory().selectTypeOfCFDI(path).getConceptos());

                // Only the first part may remain.
                var parte = Assert.Single(concepto.getPartes());
                Assert.Equal("Primera", parte.getDescripcion());
                // The customs information belonged to the dropped part, so it must not end up
                // attached to the part read before it.
                Assert.Empty(parte.getInformacionAduaneras());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AnUnreadableWithheldTaxOfTheInvoiceDoesNotLeaveItsTaxesCutShort()
        {
            // Three withholdings are added to the invoice-level taxes, with the middle amount
            // "cien" not a number.
            string path = Escribir(CFDI40_PAGOS20.Replace("  </cfdi:Conceptos>", @"  </cfdi:Conceptos>
  <cfdi:Impuestos TotalImpuestosRetenidos=""200.00"">
    <cfdi:Retenciones>
      <cfdi:Retencion Impuesto=""001"" Importe=""100.00""/>
      <cfdi:Retencion Impuesto=""002"" Importe=""cien""/>
      <cfdi:Retencion Impuesto=""003"" Importe=""100.00""/>
    </cfdi:Retenciones>
  </cfdi:Impuestos>"));
            try
            {
                // The test expects no tax summary at all, rather than one built from the
                // withholdings read before the bad line.
                Assert.Null(new DeserializaCFDIFactory().selectTypeOfCFDI(path).getImporteImpuesto());
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A related document without its UUID is left out: it neither repeats the one before it nor,
        /// as the first of its group, loses the documents after it.
        /// </summary>
        [Theory]
        [InlineData("3.3")]
        [InlineData("4.0")]
        public void ARelatedDocumentWithoutItsUuidIsSkipped(string version)
        {
            // In the first group the middle related document has no UUID, so a gap sits between
            // two readable entries.
            string relacionados = @"<cfdi:CfdiRelacionados TipoRelacion=""04"">
    <cfdi:CfdiRelacionado UUID=""11111111-1111-4111-8111-111111111111""/><cfdi:CfdiRelacionado/><cfdi:CfdiRelacionado UUID=""22222222-2222-4222-8222-222222222222""/>
  </cfdi:CfdiRelacionados>";
            // Version 4.0 also gets a second group whose first entry lacks a UUID. This checks
            // that a missing UUID at the start of a group does not lose the entries after it.
            if (version == "4.0")
                relacionados += @"
  <cfdi:CfdiRelacionados TipoRelacion=""07""><cfdi:CfdiRelacionado/><cfdi:CfdiRelacionado UUID=""33333333-3333-4333-8333-333333333333""/></cfdi:CfdiRelacionados>";
            // version[0] is '3' or '4', which picks the cfd/3 or cfd/4 namespace to match the
            // Version attribute.
            string path = Escribir(
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/" + version[0] + @""" Version=""" + version + @""" Serie=""A"" Folio=""4"" Fecha=""2023-01-05T10:00:00"" Sello=""c2VsbG8="" FormaPago=""03"" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA=="" SubTotal=""1000.00"" Moneda=""MXN"" Total=""1000.00"" TipoDeComprobante=""I"" Exportacion=""01"" MetodoPago=""PUE"" LugarExpedicion=""06600"">
  " + relacionados + @"
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalReceptor=""76343"" RegimenFiscalReceptor=""601"" UsoCFDI=""G03""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""31161500"" Cantidad=""1"" ClaveUnidad=""KT"" Descripcion=""Kit"" ValorUnitario=""1000.00"" Importe=""1000.00"" ObjetoImp=""01""/>
  </cfdi:Conceptos>
</cfdi:Comprobante>");
            try
            {
                var grupos = new DeserializaCFDIFactory().selectTypeOfCFDI(path).getListaCFDIRelacionados();

                // Groups are counted as written: one for 3.3, two for 4.0. A group is kept even
                // when one of its entries is dropped.
                Assert.Equal(version == "4.0" ? 2 : 1, grupos.Count);
                // The first group must hold the two UUIDs in document order, with nothing in place
                // of the missing one.
                Assert.Equal(new[] { "11111111-1111-4111-8111-111111111111", "22222222-2222-4222-8222-222222222222" },
                    grupos[0].getCFDIRelacionado().Select(r => r.getUUIDRelacionado().getValor()));
                if (version == "4.0")
                    Assert.Equal("33333333-3333-4333-8333-333333333333", Assert.Single(grupos[1].getCFDIRelacionado()).getUUIDRelacionado().getValor());
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A concept or a part that lacks a required attribute or holds a malformed number is left
        /// out, and the concepts and parts after it are still read, whatever the version.
        /// </summary>
        [Theory]
        [InlineData("3.0")]
        [InlineData("3.2")]
        [InlineData("3.3")]
        [InlineData("4.0")]
        public void AnUnreadableConceptOrPartIsSkipped(string version)
        {
            // The 4.0 concept is given no parts: there only the concept reader is looked at.
            string partes = version == "4.0" ? "" : @"<cfdi:Parte ClaveProdServ=""31161500"" Cantidad=""1"" Descripcion=""Pieza""/><cfdi:Parte ClaveProdServ=""31161500"" Cantidad=""x"" Descripcion=""Otra""/>";
            // In every layout the first concept lacks its description, which is a required
            // attribute. For 3.x the second part of the second concept has quantity "x".
            string path = Escribir(version == "3.3" || version == "4.0" ?
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/" + version[0] + @""" Version=""" + version + @""" Serie=""A"" Folio=""2"" Fecha=""2023-01-05T10:00:00"" Sello=""c2VsbG8="" FormaPago=""03"" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA=="" SubTotal=""1010.00"" Moneda=""MXN"" Total=""1010.00"" TipoDeComprobante=""I"" Exportacion=""01"" MetodoPago=""PUE"" LugarExpedicion=""06600"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalReceptor=""76343"" RegimenFiscalReceptor=""601"" UsoCFDI=""G03""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""31161500"" Cantidad=""1"" ClaveUnidad=""KT"" ValorUnitario=""10.00"" Importe=""10.00"" ObjetoImp=""01""/>
    <cfdi:Concepto ClaveProdServ=""31161500"" Cantidad=""1"" ClaveUnidad=""KT"" Descripcion=""Kit"" ValorUnitario=""1000.00"" Importe=""1000.00"" ObjetoImp=""01"">" + partes + @"</cfdi:Concepto>
  </cfdi:Conceptos>
</cfdi:Comprobante>" :
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/3"" version=""" + version + @""" serie=""A"" folio=""2"" fecha=""2014-01-05T10:00:00"" sello=""c2VsbG8="" formaDePago=""Pago en una sola exhibicion"" noCertificado=""00001000000500000001"" certificado=""Y2VydA=="" subTotal=""1010.00"" total=""1010.00"" tipoDeComprobante=""ingreso"" metodoDePago=""Transferencia"" LugarExpedicion=""Mexico"">
  <cfdi:Emisor rfc=""EKU9003173C9"" nombre=""ESCUELA KEMPER URGATE""><cfdi:RegimenFiscal Regimen=""601""/></cfdi:Emisor>
  <cfdi:Receptor rfc=""XIA190128J61"" nombre=""XENON INDUSTRIAL ARTICLES""/>
  <cfdi:Conceptos>
    <cfdi:Concepto cantidad=""1"" unidad=""Kit"" valorUnitario=""10.00"" importe=""10.00""/>
    <cfdi:Concepto cantidad=""1"" unidad=""Kit"" descripcion=""Kit"" valorUnitario=""1000.00"" importe=""1000.00"">
      <cfdi:Parte cantidad=""1"" descripcion=""Pieza"" valorUnitario=""500"" importe=""500""/><cfdi:Parte cantidad=""x"" descripcion=""Otra"" valorUnitario=""500"" importe=""500""/>
    </cfdi:Concepto>
  </cfdi:Conceptos>
  <cfdi:Impuestos/>
</cfdi:Comprobante>");
            try
            {
                // Only the second concept, the one with a description, may come back.
                var concepto = Assert.Single(new DeserializaCFDIFactory().selectTypeOfCFDI(path).getConceptos());

                Assert.Equal("Kit", concepto.getDescripcion());
                if (version != "4.0")
                    Assert.Equal("Pieza", Assert.Single(concepto.getPartes()).getDescripcion());
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A payroll perception or deduction that lacks a required attribute or holds a malformed
        /// amount is left out; the payroll keeps its other lines.
        /// </summary>
        [Theory]
        [InlineData("1.1")]
        [InlineData("1.2")]
        public void AnUnreadablePayrollLineIsSkipped(string version)
        {
            // In both versions the first perception lacks Clave and the first deduction has "x" as
            // its amount. Each bad line sits before a good one.
            string nomina = version == "1.1" ?
@"<nomina:Nomina xmlns:nomina=""http://www.sat.gob.mx/nomina"" Version=""1.1"" NumEmpleado=""7"" CURP=""XEXX010101HNEXXXA4"" TipoRegimen=""2"" FechaPago=""2019-01-15"" FechaInicialPago=""2019-01-01"" FechaFinalPago=""2019-01-15"" NumDiasPagados=""15"" PeriodicidadPago=""quincenal"">
      <nomina:Percepciones TotalGravado=""1000.00"" TotalExento=""0"">
        <nomina:Percepcion TipoPercepcion=""001"" Concepto=""Sueldo"" ImporteGravado=""500.00"" ImporteExento=""0""/>
        <nomina:Percepcion TipoPercepcion=""001"" Clave=""001"" Concepto=""Sueldo"" ImporteGravado=""1000.00"" ImporteExento=""0""/>
      </nomina:Percepciones>
      <nomina:Deducciones TotalGravado=""0"" TotalExento=""100.00"">
        <nomina:Deduccion TipoDeduccion=""002"" Clave=""002"" Concepto=""ISR"" ImporteGravado=""0"" ImporteExento=""x""/>
        <nomina:Deduccion TipoDeduccion=""002"" Clave=""002"" Concepto=""ISR"" ImporteGravado=""0"" ImporteExento=""100.00""/>
      </nomina:Deducciones>
    </nomina:Nomina>" :
@"<nomina12:Nomina xmlns:nomina12=""http://www.sat.gob.mx/nomina12"" Version=""1.2"" TipoNomina=""O"" FechaPago=""2019-01-15"" FechaInicialPago=""2019-01-01"" FechaFinalPago=""2019-01-15"" NumDiasPagados=""15"" TotalPercepciones=""1000.00"" TotalDeducciones=""100.00"">
      <nomina12:Receptor Curp=""XEXX010101HNEXXXA4"" TipoContrato=""01"" TipoRegimen=""02"" NumEmpleado=""7"" PeriodicidadPago=""04"" ClaveEntFed=""JAL""/>
      <nomina12:Percepciones TotalGravado=""1000.00"" TotalExento=""0"">
        <nomina12:Percepcion TipoPercepcion=""001"" Concepto=""Sueldo"" ImporteGravado=""500.00"" ImporteExento=""0""/>
        <nomina12:Percepcion TipoPercepcion=""001"" Clave=""001"" Concepto=""Sueldo"" ImporteGravado=""1000.00"" ImporteExento=""0""/>
      </nomina12:Percepciones>
      <nomina12:Deducciones TotalImpuestosRetenidos=""100.00"">
        <nomina12:Deduccion TipoDeduccion=""002"" Clave=""002"" Concepto=""ISR"" Importe=""x""/>
        <nomina12:Deduccion TipoDeduccion=""002"" Clave=""002"" Concepto=""ISR"" Importe=""100.00""/>
      </nomina12:Deducciones>
    </nomina12:Nomina>";
            string path = Escribir(
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/3"" Version=""3.3"" Serie=""N"" Folio=""3"" Fecha=""2019-01-15T10:00:00"" Sello=""c2VsbG8="" FormaPago=""99"" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA=="" SubTotal=""1000.00"" Descuento=""100.00"" Moneda=""MXN"" Total=""900.00"" TipoDeComprobante=""N"" MetodoPago=""PUE"" LugarExpedicion=""06600"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XEXX010101000"" Nombre=""EMPLEADO"" UsoCFDI=""P01""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111505"" Cantidad=""1"" ClaveUnidad=""ACT"" Descripcion=""Pago de nómina"" ValorUnitario=""1000.00"" Importe=""1000.00"" Descuento=""100.00""/>
  </cfdi:Conceptos>
  <cfdi:Complemento>
    " + nomina + @"
  </cfdi:Complemento>
</cfdi:Comprobante>");
            try
            {
                var comprobante = new DeserializaCFDIFactory().selectTypeOfCFDI(path);
                // Payroll 1.1 is read as a single object, while 1.2 comes as a list that must hold
                // exactly one receipt.
                var recibo = version == "1.1" ? comprobante.getNominaV11() : Assert.Single(comprobante.getListaNominaV12());

                // The single perception must be the second one, which is the one carrying Clave
                // 001.
                Assert.Equal("001", Assert.Single(recibo.getPercepciones().getPercepciones()).getClave());
                // The single deduction must be the one with the readable amount. Its concept ISR
                // is shared with the bad line, so the count is what proves the bad line was
                // dropped.
                Assert.Equal("ISR", Assert.Single(recibo.getDeducciones().getDeduccions()).getConcepto());
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// A withheld-tax total whose amount does not parse is left out instead of repeating the one
        /// before it.
        /// </summary>
        [Theory]
        [InlineData("1.0")]
        [InlineData("2.0")]
        public void AnUnreadableWithheldTaxTotalIsNotRepeated(string version)
        {
            // The tax and amount attributes are named differently in the two withholding versions,
            // so both names are chosen from the version.
            string impuesto = version == "1.0" ? "Impuesto" : "ImpuestoRet", monto = version == "1.0" ? "montoRet" : "MontoRet";
            // The second total's BaseRet "1,000.00.00" cannot be parsed as a number, while its
            // other attributes are well-formed.
            string path = Escribir(
@"<?xml version=""1.0"" encoding=""UTF-8""?>
<retenciones:Retenciones xmlns:retenciones=""http://www.sat.gob.mx/esquemas/retencionpago/" + version[0] + @""" Version=""" + version + @""" FolioInt=""R3"" FechaExp=""2019-02-01T10:00:00"" CveRetenc=""14"">
  <retenciones:Totales>
    <retenciones:ImpRetenidos BaseRet=""1000.00"" " + impuesto + @"=""001"" " + monto + @"=""100.00"" TipoPagoRet=""Pago definitivo""/>
    <retenciones:ImpRetenidos BaseRet=""1,000.00.00"" " + impuesto + @"=""002"" " + monto + @"=""50.00"" TipoPagoRet=""Pago definitivo""/>
  </retenciones:Totales>
</retenciones:Retenciones>");
            try
            {
                // Exactly one withheld-tax total may remain. Two entries would mean the unreadable
                // one was filled with the values of the first.
                var retenido = Assert.Single(new DeserializaCFDIFactory().selectTypeOfRetencion(path).getTotales().getRetenidos());

                // The surviving total must be the first one, tax 001.
                Assert.Equal("001", retenido.getImpuestoRet());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
