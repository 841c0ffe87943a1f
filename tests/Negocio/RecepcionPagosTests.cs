/*
 * Checks the payments-reception listing of ComprobantePagosService after Importacion.Importar
 * loads a PPD invoice and a Pagos 2.0 receipt into a named test database. The two XML fixtures are
 * constants. Other scenarios are made by string Replace on their UUIDs, folios and amounts, so the
 * fixtures must keep those attributes in exactly this text form. Each test builds the service from
 * the returned Startup's connection and the static Startup.Configuracion, then reads pages through
 * getAllWhereAsync and counts through countAsync.
 */
using System.Linq;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Negocio.src.Servicio.CFDI.PagoService;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class RecepcionPagosTests
    {
        /// <summary>
        /// Internal so that other tests can reuse the fixture UUIDs and XML.
        /// </summary>
        internal const string UuidFactura = "6C1A0000-0001-4000-8000-00000000F001";
        internal const string UuidPago = "6C1A0000-0002-4000-8000-00000000A002";

        /// <summary>
        /// PPD invoice: 1000.00 subtotal plus 160.00 IVA at 0.16 gives the 1160.00 total that the
        /// payment is applied against.
        /// </summary>
        internal const string FacturaPPD = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""F"" Folio=""10"" Fecha=""2024-02-01T09:00:00"" FormaPago=""99"" NoCertificado=""30001000000500003416""
  Sello=""c2VsbG8="" Certificado=""MIIB"" SubTotal=""1000.00"" Moneda=""MXN"" Total=""1160.00""
  TipoDeComprobante=""I"" Exportacion=""01"" MetodoPago=""PPD"" LugarExpedicion=""06000"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalReceptor=""76343"" RegimenFiscalReceptor=""601"" UsoCFDI=""G03""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111506"" Cantidad=""1"" ClaveUnidad=""E48"" Descripcion=""Servicio"" ValorUnitario=""1000.00"" Importe=""1000.00"" ObjetoImp=""02"">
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
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""" + UuidFactura + @""" FechaTimbrado=""2024-02-01T09:01:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""30001000000500003456"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";

        /// <summary>
        /// Pays part of the invoice through IdDocumento: ImpSaldoAnt 1160.00 minus ImpPagado 500.00
        /// leaves ImpSaldoInsoluto 660.00. The 500.00 also splits into a 431.03 base and 68.97 IVA.
        /// </summary>
        internal const string Pago20 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:pago20=""http://www.sat.gob.mx/Pagos20"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""P"" Folio=""3"" Fecha=""2024-02-20T12:00:00"" NoCertificado=""30001000000500003416"" Sello=""c2VsbG8="" Certificado=""MIIB""
  SubTotal=""0"" Moneda=""XXX"" Total=""0"" TipoDeComprobante=""P"" Exportacion=""01"" LugarExpedicion=""06000"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalReceptor=""76343"" RegimenFiscalReceptor=""601"" UsoCFDI=""CP01""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111506"" Cantidad=""1"" ClaveUnidad=""ACT"" Descripcion=""Pago"" ValorUnitario=""0"" Importe=""0"" ObjetoImp=""01""/>
  </cfdi:Conceptos>
  <cfdi:Complemento>
    <pago20:Pagos Version=""2.0"">
      <pago20:Totales MontoTotalPagos=""500.00"" TotalTrasladosBaseIVA16=""431.03"" TotalTrasladosImpuestoIVA16=""68.97""/>
      <pago20:Pago FechaPago=""2024-02-20T12:00:00"" FormaDePagoP=""03"" MonedaP=""MXN"" TipoCambioP=""1"" Monto=""500.00"">
        <pago20:DoctoRelacionado IdDocumento=""" + UuidFactura + @""" Serie=""F"" Folio=""10"" MonedaDR=""MXN"" EquivalenciaDR=""1"" NumParcialidad=""1"" ImpSaldoAnt=""1160.00"" ImpPagado=""500.00"" ImpSaldoInsoluto=""660.00"" ObjetoImpDR=""02"">
          <pago20:ImpuestosDR>
            <pago20:TrasladosDR>
              <pago20:TrasladoDR BaseDR=""431.03"" ImpuestoDR=""002"" TipoFactorDR=""Tasa"" TasaOCuotaDR=""0.160000"" ImporteDR=""68.97""/>
            </pago20:TrasladosDR>
          </pago20:ImpuestosDR>
        </pago20:DoctoRelacionado>
        <pago20:ImpuestosP>
          <pago20:TrasladosP>
            <pago20:TrasladoP BaseP=""431.03"" ImpuestoP=""002"" TipoFactorP=""Tasa"" TasaOCuotaP=""0.160000"" ImporteP=""68.97""/>
          </pago20:TrasladosP>
        </pago20:ImpuestosP>
      </pago20:Pago>
    </pago20:Pagos>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""" + UuidPago + @""" FechaTimbrado=""2024-02-20T12:01:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""30001000000500003456"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";


        /// <summary>
        /// Payments reception: a PPD invoice and the Pagos 2.0 receipt that pays part of it are
        /// imported; the list the screen reads (the payments service, paged, newest first) shows
        /// the invoice as partly paid, and selecting it shows the payment among its related documents.
        /// </summary>
        [Fact]
        public void FacturaPPDConSuPago20_SeListaParcialmentePagadaConSuDocumentoRelacionado()
        {
            // Each pair is (UUID, XML); the string names the database and the array lists the
            // company RFCs the import works for.
            global::Negocio.Startup startup = Importacion.Importar("catal_pagos", new[] { "EKU9003173C9" }, (UuidFactura, FacturaPPD), (UuidPago, Pago20));
            var servicio = new ComprobantePagosService(startup.getConnection(), global::Negocio.Startup.Configuracion);
            var parametros = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.ComprobantePagos };

            // Page 0 with size 100 and the order text "DESC " passed as given; .Result blocks
            // until the query finishes.
            var lista = servicio.getAllWhereAsync(parametros, 0, 100, "DESC ").Result.ToList();

            // Only the invoice is listed; the payment receipt appears among its related documents,
            // not as its own row.
            var factura = Assert.Single(lista);
            Assert.Equal(UuidFactura, factura.UUID);
            // "2" is the value for partly paid expected here, since 660.00 is still owed after the
            // 500.00 payment.
            Assert.Equal("2", factura.TipoComprobantePago);
            Assert.Equal(1, servicio.countAsync(parametros).Result);
            // Looking up by the invoice UUID returns the receipt that paid it, with
            // UUIDComprobante set to the payment's UUID and 500.00 as the amount paid.
            var documento = Assert.Single(servicio.FindUUIDDocumentoRelacionadoComprobante(UuidFactura));
            Assert.Equal(UuidPago, documento.UUIDComprobante);
            Assert.Equal(500.0, documento.ImportePagado);
        }

        /// <summary>
        /// Payments reception searched by payment date, one invoice a page: two PPD invoices, each
        /// paid in February, give one invoice on the second page as on the first.
        /// </summary>
        [Fact]
        public void BusquedaPorFechaDePago_LaSegundaPaginaMuestraLaSegundaFactura()
        {
            const string uuidFactura2 = "6C1A0000-0001-4000-8000-00000000F003", uuidPago2 = "6C1A0000-0002-4000-8000-00000000A004";
            // The second invoice gets its own UUID and folio 11. Its payment points IdDocumento at
            // the new invoice and gets its own UUID and folio 4, so the database holds two
            // different invoice/payment pairs, both paid on 2024-02-20.
            var startup = Importacion.Importar("fecha_pagos_paginas", new[] { "EKU9003173C9" }, (UuidFactura, FacturaPPD), (UuidPago, Pago20),
                (uuidFactura2, FacturaPPD.Replace(UuidFactura, uuidFactura2).Replace(@"Folio=""10""", @"Folio=""11""")),
                (uuidPago2, Pago20.Replace(UuidFactura, uuidFactura2).Replace(UuidPago, uuidPago2).Replace(@"Folio=""3""", @"Folio=""4""")));
            var servicio = new ComprobantePagosService(startup.getConnection(), global::Negocio.Startup.Configuracion);
            // The range covers all of February 2024, leap day included, so both payments fall
            // inside it.
            var parametros = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.ComprobantePagos, isFechaPago = true, FechaPagoDesde = new System.DateTime(2024, 2, 1), FechaPagoHasta = new System.DateTime(2024, 2, 29) };

            // With a page size of 1, the second argument 0 and then 1 selects the first and then
            // the second result, each holding exactly one invoice.
            var primera = Assert.Single(servicio.getAllWhereAsync(parametros, 0, 1, "DESC ").Result);
            var segunda = Assert.Single(servicio.getAllWhereAsync(parametros, 1, 1, "DESC ").Result);

            Assert.NotEqual(primera.UUID, segunda.UUID);
        }

        /// <summary>
        /// Payments reception of an invoice whose total has no cents (1160.00) paid with cents
        /// (1159.95): the 0.05 left is not rounded away, so the invoice is partly paid, not paid.
        /// </summary>
        [Fact]
        public void FacturaConTotalSinCentavosPagadaConCentavos_SeListaParcialmentePagada()
        {
            // Changes only the paid amount and the remaining balance: ImpSaldoAnt stays 1160.00,
            // and 1160.00 − 1159.95 = 0.05 remains owed.
            string pago = Pago20.Replace(@"ImpPagado=""500.00"" ImpSaldoInsoluto=""660.00""", @"ImpPagado=""1159.95"" ImpSaldoInsoluto=""0.05""");
            var startup = Importacion.Importar("centavos_pagos", new[] { "EKU9003173C9" }, (UuidFactura, FacturaPPD), (UuidPago, pago));
            var servicio = new ComprobantePagosService(startup.getConnection(), global::Negocio.Startup.Configuracion);

            var lista = servicio.getAllWhereAsync(new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.ComprobantePagos }, 0, 100, "DESC ").Result;

            // Still "2": the 0.05 balance is kept, so the invoice is not treated as fully paid.
            Assert.Equal("2", Assert.Single(lista).TipoComprobantePago);
        }

        /// <summary>
        /// Payments reception when the SAT status service gives no answer: the PPD invoice is
        /// stored with the status SIN_ESTATUS and is listed all the same.
        /// </summary>
        [Fact]
        public void FacturaPPDSinEstatusDelSAT_SeLista()
        {
            // This overload takes a responder; answering every SOAP action with an empty string
            // means the import gets no status from the SAT service.
            var startup = Importacion.Importar("fallas_pagos_sin_estatus", new[] { "EKU9003173C9" }, (accion, cuerpo) => "", (UuidFactura, FacturaPPD));
            var servicio = new ComprobantePagosService(startup.getConnection(), global::Negocio.Startup.Configuracion);

            var lista = servicio.getAllWhereAsync(new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.ComprobantePagos }, 0, 100, "DESC ").Result;

            // Without a status answer, the row is stored and listed with SIN_ESTATUS.
            Assert.Equal("SIN_ESTATUS", Assert.Single(lista).Status);
        }
    }
}
