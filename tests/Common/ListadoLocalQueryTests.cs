/*
 * Builds the local CFDI listing query with the search, order and select helpers and runs it on a
 * MariaDB table of two rows. A Folio search for 12 must keep only folio 123. Each helper takes and
 * returns the SqlKata Query, so they chain in turn. QueryFactory then compiles the query with the
 * MySQL compiler, and rows are mapped onto CFDI_LOCAL.
 */
using System;
using System.Linq;
using Common.Enum;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Consultas.Local.Busqueda;
using Common.src.Utilerias.Consultas.Local.Ordernar;
using Common.src.Utilerias.Consultas.Local.Select;
using Dapper;
using MySql.Data.MySqlClient;
using SqlKata;
using SqlKata.Execution;
using Tests.Support;
using Xunit;

namespace Tests.Common
{
    public class ListadoLocalQueryTests
    {
        [Fact]
        public void LocalListingSearchesByFolioOnMariaDB()
        {
            using (var connection = new MySqlConnection(TestDatabase.Fresh("t015_listado_local")))
            {
                connection.Open();
                // Only the columns the listing selects; the real table comes from the migrations.
                connection.Execute(@"CREATE TABLE cfdi_local (UUID varchar(36) PRIMARY KEY, Version varchar(3), RFC_Emisor varchar(13),
                    RazonSocialEmisor text, RFC_Receptor varchar(13), RazonSocialReceptor text, Fecha datetime, TipoComprobante varchar(45),
                    Serie varchar(25), Folio varchar(40), Status varchar(30), MetodoPago varchar(500), FormaPago varchar(100),
                    CondicionesPago varchar(1000), Moneda varchar(45), TipoCambio varchar(50), Subtotal decimal(15,6), Descuento decimal(15,6),
                    Total decimal(15,6), TotalRetenidos decimal(15,6), TotalTrasladado decimal(15,6), TipoValidez varchar(50), IndexImagen varchar(2),
                    IsCFDI_Relacionado int, NumeroCFDI_Relacionados varchar(3), IsPagos int, NumeroPagoRelacionado varchar(3),
                    NumeroDocumentoRelacionado varchar(3), IsBlackList varchar(1), PathFull varchar(500), FechaProcesado datetime,
                    UsoCFDI varchar(50), Movimiento varchar(50), DescripcionValidez text)");
                // Dapper runs the insert once per element of the array; folios 123 and 900 differ,
                // so a search can tell them apart.
                connection.Execute("INSERT INTO cfdi_local (UUID, Version, Folio, Fecha, Total, IsBlackList) VALUES (@UUID, '4.0', @Folio, @Fecha, 100, '0')",
                    new[] {
                        new { UUID = "AAAAAAAA-0000-0000-0000-000000000001", Folio = "123", Fecha = new DateTime(2024, 1, 2) },
                        new { UUID = "AAAAAAAA-0000-0000-0000-000000000002", Folio = "900", Fecha = new DateTime(2024, 1, 3) } });

                var query = new Query("cfdi_local as cfdi_local");
                // A Folio of 12 must match 123 but not 900, so the slow search matches part of the
                // value rather than all of it.
                query = BusquedaLocalUtil.busquedaSlow(query, new CFDI_LOCAL(), new ParametrosBusquedaSQL { Folio = "12" });
                query = OrdenarLocalUtil.orderFechaDESC(query, new CFDI_LOCAL());
                query = SelectLocalUtil.selectColumnasListado(query, new CFDI_LOCAL(), new Configuracion());

                // KataCompilerFactory supplies the MySQL compiler, so the chained query becomes
                // MySQL SQL before the rows are read as CFDI_LOCAL.
                var db = new QueryFactory(connection, KataCompilerFactory.selectDB(TypeDB.Mysql));
                var rows = db.FromQuery(query).Get<CFDI_LOCAL>().ToList();

                Assert.Single(rows);
                Assert.Equal("AAAAAAAA-0000-0000-0000-000000000001", rows[0].UUID);
                // Total was inserted as 100 into a decimal(15,6) column and still compares equal
                // to 100 after mapping.
                Assert.Equal(100, rows[0].Total);
            }
        }
    }
}
