/*
 * Imports a fresh store and saves one logo twice through LogoService for the same company RFC,
 * changing only the origin icon path between the saves. It then checks that the catalog page holds
 * a single row carrying the second path, so add acts as an upsert keyed by RFC.
 */
using System;
using System.Linq;
using Common.src.Enum;
using Common.src.Model.Catalogos;
using Common.src.Model.Parametros;
using Negocio.src.Servicio.CatalogoService;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class LogosCatalogoTests
    {
        /// <summary>
        /// Company logos: the logo FormAddLogo saves through the logo service (upsert by RFC) is
        /// in the page FormLogosCatalogos reads; saving it again for the same RFC replaces it.
        /// </summary>
        [Fact]
        public void LogoGuardadoPorRFC_SeListaYSeReemplaza()
        {
            var startup = Importacion.Importar("catal_logos", new[] { "EKU9003173C9" });
            var servicio = new LogoService(startup.getConnection(), global::Negocio.Startup.Configuracion);
            var logo = new LogoModel
            {
                RFCEmpresa = "EKU9003173C9",
                NombreLogo = "EKU9003173C9.png",
                FechaCreacion = new DateTime(2024, 1, 2),
                FechaActualizacion = new DateTime(2024, 1, 2),
                PathFullAppData = "/tmp/catal_logos/Logos/EKU9003173C9.png",
                PathFullOrigenIcon = "/tmp/origen.png",
            };
            servicio.add(logo);
            logo.PathFullOrigenIcon = "/tmp/otro.png";
            // The second add reuses the same RFC, so it must replace the row rather than add one;
            // Assert.Single below fails if two rows exist.
            servicio.add(logo);

            // TipoProcedencia.CatalogoLogos picks the logo catalog listing; .Result blocks on the
            // async query.
            var pagina = servicio.getAllWhereAsync(new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.CatalogoLogos }, 0, 10, " DESC ").Result;

            var leido = Assert.Single(pagina);
            Assert.Equal("EKU9003173C9", leido.RFCEmpresa);
            Assert.Equal("/tmp/otro.png", leido.PathFullOrigenIcon);
        }
    }
}
