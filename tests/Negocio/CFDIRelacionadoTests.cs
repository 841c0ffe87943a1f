using System.Linq;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Negocio.Servicio;
using Negocio.src.Servicio;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class CFDIRelacionadoTests
    {
        internal const string UuidNota = "6C1A0000-0003-4000-8000-00000000E003";

        /// <summary>A credit note (E) that relates the PPD invoice with TipoRelacion 01.</summary>
        internal static readonly string NotaCredito = RecepcionPagosTests.FacturaPPD
            .Replace(RecepcionPagosTests.UuidFactura, UuidNota)
            .Replace(@"TipoDeComprobante=""I""", @"TipoDeComprobante=""E""")
            .Replace(@"MetodoPago=""PPD""", @"MetodoPago=""PUE""")
            .Replace(@"Serie=""F"" Folio=""10""", @"Serie=""NC"" Folio=""1""")
            .Replace("  <cfdi:Emisor ", @"  <cfdi:CfdiRelacionados TipoRelacion=""01""><cfdi:CfdiRelacionado UUID=""" + RecepcionPagosTests.UuidFactura + @"""/></cfdi:CfdiRelacionados>
  <cfdi:Emisor ");

        /// <summary>
        /// Related CFDIs screen: after importing an invoice and a credit note that relates it, the
        /// listing the screen loads (related-CFDI source, flagged rows) holds the note, and selecting
        /// it reads the related UUID by the row's origin and finds that invoice's record.
        /// </summary>
        [Fact]
        public void NotaConCfdiRelacionado_SeListaYLeeElComprobanteQueRelaciona()
        {
            var startup = Importacion.Importar("catal_relacionados", new[] { "EKU9003173C9" },
                (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD), (UuidNota, NotaCredito));
            var conexion = startup.getConnection();
            var todosService = new CFDITodosService(conexion, global::Negocio.Startup.Configuracion);
            var parametros = new ParametrosBusquedaSQL { IsCFDIRelacionado = 1, TipoProcedencia = TipoProcedencia.CFDIRelacionado };

            var listado = todosService.getAllWhereAsync(parametros, 0, 100, "DESC ").Result.Where(x => x.IsCFDI_Relacionado == 1);

            var nota = Assert.Single(listado);
            Assert.Equal(UuidNota, nota.UUID);
            var relacionado = Assert.Single(new CFDIRelacionadoService(conexion, global::Negocio.Startup.Configuracion)
                .getListWhereUUIDAndTipoProcedencia(nota.UUID, nota.OrigenProcedencia));
            Assert.Equal(RecepcionPagosTests.UuidFactura, relacionado.UUIDRelacionado);
            Assert.Equal(RecepcionPagosTests.UuidFactura, todosService.getCFDI(relacionado.UUIDRelacionado)?.UUID);
        }
    }
}
